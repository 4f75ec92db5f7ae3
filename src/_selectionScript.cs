/*
 * On click, clears the player's, enemies' and pet's selection markers and the attack target,
 * selects whatever was clicked, then lets the player recompute attack availability.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class _selectionScript : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData pointerEventData)
    {
        Player.instance._closeEnemySelections();
        Player.instance._selection.SetActive(false);
        Player.instance._attackTarget = null;
        if (AI.instance != null && AI.instance.GetComponent<AI>() != null)
        {
            AI.instance._selection.SetActive(false);
        }

        // With no parent, the player's own marker was clicked; a "Pet"-tagged parent is only
        // marked as selected; any other parent is treated as a _rex and becomes the attack target.
        if(transform.parent != null)
        {
            if (transform.parent.tag == "Pet")
            {
                transform.parent.GetComponent<AI>()._selection.SetActive(true);
            }
            else
            {
                Player.instance._attackGO.SetActive(true);
                transform.parent.GetComponent<_rex>()._selection.SetActive(true);
                transform.parent.GetComponent<_rex>()._unitPanelTab.SetActive(true);
                Player.instance._attackTarget = transform.parent.gameObject;
            }
        }
        else
        {
            Player.instance._selection.SetActive(true);
        }


        // This runs last, so it sees the newly set or cleared _attackTarget.
        Player.instance._setAttackAvail();
    }
}
