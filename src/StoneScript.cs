/*
 * Turns a group of parts white while the mouse is over this object and restores their recorded
 * colours when it leaves.
 */
using UnityEngine;

public class StoneScript : MonoBehaviour
{
	public bool CrusoePriStone;
    public GameObject[] parts;

    // Original color
    private Color[] _defaultColors;

    public GameObject Stone;
    public GameObject Gamer;
    public GameObject Player;

    public float maxDistance = 2f;


    void Start()
    {
        // Saves original color
        _defaultColors = new Color[parts.Length];
        // Records each part's _Color once so the exit handler can restore it. Every part needs a
        // Renderer.
        if (parts.Length > 0)
            for (int i = 0; i < _defaultColors.Length; i++)
            {
                _defaultColors[i] = parts[i].GetComponent<Renderer>().material.GetColor("_Color");
            }

        }

        /// <summary>
        /// Unity calls OnMouseEnter and OnMouseExit only when this object has a collider.
        /// </summary>
        public void OnMouseEnter()
        {
            HighLight(true);
        }
        public void OnMouseExit()
        {
            HighLight(false);

    }

        // Changes color parts
        public void HighLight(bool glow)
        {
        if (glow)
        {
            // Changes color parts to white
            if (parts.Length > 0)
                for (int i = 0; i < _defaultColors.Length; i++)
                {
                    // Reading .material gives each renderer its own material instance, so only
                    // these parts change colour.
                    parts[i].GetComponent<Renderer>().material.SetColor("_Color", Color.white);
                }
        }
        else
        {
            // Restores original color
            if (parts.Length > 0)
                for (int i = 0; i < _defaultColors.Length; i++)
                {
                    parts[i].GetComponent<Renderer>().material.SetColor("_Color", _defaultColors[i]);
                }

        }
    }

}
