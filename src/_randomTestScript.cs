/*
 * Keeps a UI element over a world object by projecting that object's position to screen
 * coordinates on every physics step.
 */
using UnityEngine;

public class _randomTestScript : MonoBehaviour
{
    public Transform worldObject;

    public RectTransform icon;

    void Start()
    {
        // Replaces any icon assigned in the inspector with this object's own RectTransform.
        icon = GetComponent<RectTransform>();
    }

    void FixedUpdate()
    {
        Vector3 screenPos = Camera.main.WorldToScreenPoint(worldObject.position);
        icon.position = screenPos;
    }
}
