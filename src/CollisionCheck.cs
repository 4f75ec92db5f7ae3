/*
 * Mirrors physics contacts and pointer presses into shared flags on MainController.instance:
 * overlap with anything except the home terrain, and selection while the pointer is held down.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CollisionCheck : MonoBehaviour, IPointerDownHandler , IPointerUpHandler
{
    private void OnCollisionStay(Collision col)
    {
        if (col.gameObject.name != "HomeTerrain")
        {
            MainController.instance.isOverlap = true;
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.name != "HomeTerrain")
        {
            MainController.instance.isOverlap = true;
        }
    }

    private void OnCollisionExit(Collision collisionInfo)
    {
        // Exit checks the other object's tag rather than its name, and clears the shared overlap
        // flag even if other contacts remain.
        if (collisionInfo.gameObject.tag != "HomeTerrain")
        {
            MainController.instance.isOverlap = false;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        MainController.instance.isSelected = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        MainController.instance.isSelected = false;
    }
}
