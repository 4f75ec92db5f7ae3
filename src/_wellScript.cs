/*
 * Turns flour into dough: each craft method takes one flour from the Inventory_Script singleton
 * and adds the matching dough to DeluxeInventory. Both craft methods follow the same order: check
 * stock, remove the flour, build a temporary ItemScript holder, add the dough, save, show a popup,
 * then refresh the buttons. Each flour button is visible only while at least one of its flour is
 * held.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

public class _wellScript : MonoBehaviour
{
    public GameObject _barleyFlourBtn;

    public GameObject _einkornFlourBtn;

    public Inventory DeluxeInventory;

    /// <summary>
    /// Runs each time the object is enabled, so the buttons match the current stock; both are
    /// hidden first so a zero count leaves them hidden.
    /// </summary>
    private void OnEnable()
    { 
        _barleyFlourBtn.SetActive(false);
        _einkornFlourBtn.SetActive(false);

        int count = Inventory_Script.Instance.countBarleyFlour();
        if (count >= 1)
        {
            _barleyFlourBtn.SetActive(true);
        }

        int countE = Inventory_Script.Instance.countEinkornWheatFlour();
        if (countE >= 1)
        {
            _einkornFlourBtn.SetActive(true);
        }
    }

    public void _craftEinkornDough()
    {
        int count = Inventory_Script.Instance.countEinkornWheatFlour();
        if (count < 1)
        {
            _errorScript.instance._sendError("No einkorn wheat flour in the inventory");
            return;
        }

        // Runs once, so one flour makes one dough.
        for(int c = 0; c < 1; c++)
        { Inventory_Script.Instance._removeItem("Einkorn Wheat Flour"); }

        // The temporary object only carries the ItemScript passed to AddItem and is destroyed
        // right after.
        GameObject _newItem = Instantiate(InventoryManager.Instance.itemObject);
        _newItem.AddComponent<ItemScript>();

        ItemScript Item = _newItem.GetComponent<ItemScript>();
        Item.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == "Einkorn Wheat Dough");
        DeluxeInventory.AddItem(Item);

        Destroy(_newItem);

        // Saving after both the removal and the addition stores them together.
        Inventory_Script.Instance.SaveInventory();
        _itemsPopUpController.instance.SetPopUpItemBasic("Einkorn Wheat Dough", 0);
        // Hides the button once the last flour is used, e.g. count 1 becomes 0.
        _refreshAvailable();
    }

    public void _craftBarleyDough()
    {
        int count = Inventory_Script.Instance.countBarleyFlour();
        if (count < 1)
        {
            _errorScript.instance._sendError("No barley flour in the inventory");
            return;
        }

        for (int c = 0; c < 1; c++)
        { Inventory_Script.Instance._removeItem("Barley Flour"); }

        GameObject _newItem = Instantiate(InventoryManager.Instance.itemObject);
        _newItem.AddComponent<ItemScript>();

        ItemScript Item = _newItem.GetComponent<ItemScript>();
        Item.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == "Barley Dough");
        DeluxeInventory.AddItem(Item);

        Destroy(_newItem);

        Inventory_Script.Instance.SaveInventory();
        _itemsPopUpController.instance.SetPopUpItemBasic("Barley Dough", 0);
        _refreshAvailable();
    }

    /// <summary>
    /// Same visibility rule as OnEnable, called after each craft.
    /// </summary>
    public void _refreshAvailable()
    {
        _barleyFlourBtn.SetActive(false);
        _einkornFlourBtn.SetActive(false);

        int count = Inventory_Script.Instance.countBarleyFlour();
        if(count >= 1)
        {
            _barleyFlourBtn.SetActive(true);
        }

        int countE = Inventory_Script.Instance.countEinkornWheatFlour();
        if(countE >= 1)
        {
            _einkornFlourBtn.SetActive(true);
        }
    }
}
