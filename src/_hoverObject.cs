/*
 * Exposes itself through a static instance set in Awake and holds a public prefab field.
 */
using UnityEngine;

public class _hoverObject : MonoBehaviour {
    public static _hoverObject instance;

    public GameObject _hoverPrefab;

    void Awake()
    {
        instance = this;
    }

}
