/*
 * Handles a tap on one quick-use food button. Taps are refused while the player is on the joystick
 * or not free to move. Otherwise, depending on what is selected or targeted, the tap feeds the
 * player, feeds the pet, starts taming a tameable target or revives a dead pet with Herbs. Feeding
 * looks up nutrition in _materialsList's food data and scales it by _statFormula. It uses up one
 * item and hides the button when the stack runs out. Every accepted tap ends by rechecking the
 * inventory and starting the shared cooldown on the parent _actionsScript.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class _actionButton : MonoBehaviour {

    /// <summary>
    /// Item label set by _actionsScript._newAction. It is matched by substring against food names,
    /// and compared exactly with taming items and with Herbs.
    /// </summary>
    public string _itemName;
    /// <summary>
    /// Remaining stack count shown on the button's Text. The button is deactivated when a use
    /// brings it to zero.
    /// </summary>
    public int _itemSize;
    public Text _cd;

    public Image _food;

    IEnumerator _prepareEating()
    {
        Player.instance.animator.SetBool("_resetAction", true);
        yield return new WaitForSeconds(1); 
        Player.instance.animator.SetBool("_resetAction", false);
    }

    public void _useItem()
    {
        Player.instance.animator.SetBool("_resetAction", true);
        if (Player.Instance.UsingJoystick)
        {
            _errorScript.instance._sendError("cannot eat while running");
            return;
        }
        // Ignores the tap without a message while the player is busy, and no cooldown starts in
        // this case.
        if (Player.instance._freeToMove == false) { return; }
        Player.instance.animator.SetBool("_resetAction", false);
        Player.instance._resetActions();

        // Player branch: raw items and the three wild crops give base nutrition, and everything
        // else gets the cooked bonus. Example: nutrition 10 and _nutritionValueHp 2 give (int)(10
        // * 2) = 20; with _cookedBonusCoef 1.5 that becomes (int)(10 * 1.5 * 2) = 30.
        if (Player.instance._selection.activeSelf)
        {
            if ( (_itemName.Contains("Raw") || _itemName == "Wild Corn" || _itemName == "Wild Potato" || _itemName == "Wild Pumpkin") )
            {
                for (int i = 0; i < _materialsList.instance._fooddata.Count; i++)
                {
                    // The first food entry whose name appears inside the item name wins, so list
                    // order decides when several names match.
                    if (_itemName.Contains(_materialsList.instance._fooddata[i]._foodName))
                    {
                        Player.instance._startEating ( (int) (_materialsList.instance._fooddata[i]._nutritionValue * _statFormula.instance._nutritionValueHp), _itemName);
                        _itemSize = _itemSize - 1;
                        this.GetComponentInChildren<Text>().text = _itemSize.ToString();
                        if (_itemSize == 0)
                        {
                            this.gameObject.SetActive(false);
                        }
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < _materialsList.instance._fooddata.Count; i++)
                {
                    if (_itemName.Contains(_materialsList.instance._fooddata[i]._foodName))
                    {
                        Player.instance._startEating((int)(_materialsList.instance._fooddata[i]._nutritionValue * _materialsList.instance._cookedBonusCoef * _statFormula.instance._nutritionValueHp), _itemName);
                        _itemSize = _itemSize - 1;
                        this.GetComponentInChildren<Text>().text = _itemSize.ToString();
                        if (_itemSize == 0)
                        {
                            this.gameObject.SetActive(false);
                        }
                        break;
                    }
                }
            }
        }

        // The pet branch runs independently of the player branch, so with both selected one tap
        // consumes two items, or feeds only the player when one is left.
        if (Player.instance._pet != null)
        {
            if (Player.instance._pet.GetComponent<AI>()._selection.activeSelf && _itemSize > 0)
            {
                if ((_itemName.Contains("Raw") || _itemName == "Wild Corn" || _itemName == "Wild Potato" || _itemName == "Wild Pumpkin"))
                {
                    for (int i = 0; i < _materialsList.instance._fooddata.Count; i++)
                    {
                        if (_itemName.Contains(_materialsList.instance._fooddata[i]._foodName))
                        {
                            Player.instance._pet.GetComponent<AI>()._eat((int)(_materialsList.instance._fooddata[i]._nutritionValue * _statFormula.instance._nutritionValueHp), _itemName);
                            _itemSize = _itemSize - 1;
                            this.GetComponentInChildren<Text>().text = _itemSize.ToString();
                            if (_itemSize == 0)
                            {
                                this.gameObject.SetActive(false);
                            }
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < _materialsList.instance._fooddata.Count; i++)
                    {
                        if (_itemName.Contains(_materialsList.instance._fooddata[i]._foodName))
                        {
                            Player.instance._pet.GetComponent<AI>()._eat(_materialsList.instance._fooddata[i]._nutritionValue * _materialsList.instance._cookedBonusCoef * _statFormula.instance._nutritionValueHp, _itemName);
                            _itemSize = _itemSize - 1;
                            this.GetComponentInChildren<Text>().text = _itemSize.ToString();
                            if (_itemSize == 0)
                            {
                                this.gameObject.SetActive(false);
                            }
                            break;
                        }
                    }
                }
            }
        }
        // Taming starts only when the target has a _rex component with its _tameable object shown
        // and the item exactly equals the matching animal's taming item. This method does not
        // change the stack count for taming.
        if (Player.instance._attackTarget != null)
        {
            if(Player.instance._attackTarget != null)
            {
                if (Player.instance._attackTarget.GetComponent<_rex>() != null)
                {
                    if (Player.instance._attackTarget.GetComponent<_rex>()._tameable.gameObject.activeSelf)
                    {
                        for (int i = 0; i <_spawningScript.instance._animals.Count; i++)
                        {
                            // An animal matches when its _Name contains the target's _objectName.
                            // The first match ends the search even when the item is not its taming
                            // item.
                            if (_spawningScript.instance._animals[i]._Name.Contains(Player.instance._attackTarget.GetComponent<ObjectScript>()._objectName))
                            {
                                float tmRate = _spawningScript.instance._animals[i]._tamingRate;
                                string tmItem = _spawningScript.instance._animals[i]._tamingItem;

                                if (tmItem == _itemName)
                                {
                                    //check if the food is the right food to tame the animal
                                    Player.instance._startTaming(tmItem, tmRate);
                                }
                                break;
                            }
                        }
                    }
                }
            }
         
        }

        // Revival needs the pet selected, its health at or below zero, and the item named exactly
        // Herbs.
        if (Player.instance._pet != null)
        {
            if (Player.instance._pet.GetComponent<AI>()._selection.activeSelf && Player.Instance._pet.GetComponent<AI>()._currentUnitHealth <= 0)
            {
                if(_itemName == "Herbs")
                {
                    Player.Instance._ressurectPet();
                }
            }
        }
        
        // Reached by every tap that got past the movement checks, even when nothing was consumed.
        // The parent object must carry _actionsScript.
        Inventory_Script.Instance._actionsCheck();
        transform.parent.gameObject.GetComponent<_actionsScript>()._resetActions();
    }
}
