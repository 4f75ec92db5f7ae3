/*
 * Shows "+1 name" pop-ups with an item icon, using three fixed pools of pop-up objects that Start
 * clones from prefabs and parents under this transform. Other scripts reach the component through
 * the static instance, which Awake sets. Each pop-up method takes the first free object from pool
 * 01 or pool 02, sets its label, and activates it. The icon comes from building a temporary
 * inventory item, looking the name up in one ItemContainer list, and copying its spriteNeutral.
 * Some methods play a sound first, and when the chosen pool has no free object the call returns
 * without showing anything.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _itemsPopUpController : MonoBehaviour
{
    /// <summary>
    /// Holds the component whose Awake ran last, so a second controller in the scene would replace
    /// the first as the target of every static call.
    /// </summary>
    public static _itemsPopUpController instance;

    /// <summary>
    /// Awake runs before any Start, so instance is already set when other components start. The
    /// pools and the AudioSource are only filled in this class's Start, so pop-up calls that arrive
    /// before then find them unset.
    /// </summary>
    private void Awake()
    {
        instance = this;
    }

    public GameObject _successTaming;
    public GameObject _failureTaming;

    #region Sound Requirements
    /// <summary>
    /// Set in Start from an AudioSource on this same GameObject, and _playSound depends on it being
    /// present.
    /// </summary>
    private AudioSource source;

    public AudioClip _posItem;

    /// <summary>
    /// PlayOneShot layers _posItem over any clip already playing, so several pop-ups in quick
    /// succession each make their sound.
    /// </summary>
    public void _playSound()
    {
        source.PlayOneShot(_posItem);
    }
    #endregion

    #region Pooling Item Pop Up

    /// <summary>
    /// Prefabs for the three pools, in order. Each is cloned the number of times given by the
    /// matching pooledAmount field below.
    /// </summary>
    public GameObject _pooledObject;
    public GameObject _pooledObject01;
    public GameObject _pooledObject02;

    /// <summary>
    /// Pool sizes are read once in Start, and no pool grows later. With the default 5, a sixth
    /// pop-up requested while five from the same pool are still active is dropped.
    /// </summary>
    public int pooledAmount = 5;
    public int pooledAmount01 = 5;
    public int pooledAmount02 = 5;

    private List<GameObject> pooledObjects;
    private List<GameObject> pooledObjects01;
    private List<GameObject> pooledObjects02;

    /// <summary>
    /// Gets the AudioSource, then fills the three pools one after another. Each clone is parented
    /// to this transform and switched off at once, because an inactive clone is what the getters
    /// treat as free.
    /// </summary>
    private void Start()
    {
        source = GetComponent<AudioSource>();

        pooledObjects = new List<GameObject>();
    
        for(int i = 0; i < pooledAmount; i++)
        {
            GameObject obj = Instantiate(_pooledObject , transform);
            // A clone left active here would never be handed out, since every getter only returns
            // inactive entries.
            obj.SetActive(false);
            pooledObjects.Add(obj);
        }

        pooledObjects01 = new List<GameObject>();

        for (int i = 0; i < pooledAmount01; i++)
        {
            GameObject obj = Instantiate(_pooledObject01, transform);
            obj.SetActive(false);
            pooledObjects01.Add(obj);
        }

        pooledObjects02 = new List<GameObject>();

        for (int i = 0; i < pooledAmount02; i++)
        {
            GameObject obj = Instantiate(_pooledObject02, transform);
            obj.SetActive(false);
            pooledObjects02.Add(obj);
        }
    }

    /// <summary>
    /// Scans the list in order and returns the first entry whose activeInHierarchy is false, or
    /// null when all are active. The clones are children of this transform, so if this GameObject
    /// is itself inactive, every clone reads as free.
    /// </summary>
    public GameObject GetPooledObject()
    {
        for (int i =0; i < pooledObjects.Count; ++i)
        {
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Same scan over pool 01, which most pop-up methods below draw from, so they all compete for
    /// its pooledAmount01 slots.
    /// </summary>
    public GameObject GetPooledObject01()
    {
        for (int i = 0; i < pooledObjects01.Count; ++i)
        {
            if (!pooledObjects01[i].activeInHierarchy)
            {
                return pooledObjects01[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Same scan over pool 02, which serves the non-zero type branches of the three type-switched
    /// methods.
    /// </summary>
    public GameObject GetPooledObject02()
    {
        for (int i = 0; i < pooledObjects02.Count; ++i)
        {
            if (!pooledObjects02[i].activeInHierarchy)
            {
                return pooledObjects02[i];
            }
        }
        return null;
    }
    #endregion

    #region SetPopupItem
    /// <summary>
    /// Looks names up in Weapons. Types 0 and 2 draw from pool 01, and types 1 and 3 from pool 02.
    /// Any other value plays the sound but shows nothing. The sound also plays when the pool turns
    /// out to be full.
    /// </summary>
    public void SetPopUpItem(string _itemName, int _type)
    {
        _playSound();
        if (_type == 0)
        {
            GameObject obj = GetPooledObject01();
            // A full pool ends the call here, before any temporary item object is created.
            if (obj == null)
            {
                return;
            }

            // Fixed prefix with padding spaces, so the name "Rope" becomes "+1       Rope". It is
            // written into the first Text component found on the pop-up or its children.
            obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
            // The icon is found indirectly. A throwaway copy of the inventory item prefab gets an
            // ItemScript, and its Item is set to the first Weapons entry whose ItemName equals
            // _itemName exactly. The sprite is then read from spriteNeutral.
            GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
            itemObj.AddComponent<ItemScript>();
            ItemScript item = itemObj.GetComponent<ItemScript>();
            item.Item = InventoryManager.Instance.ItemContainer.Weapons.Find(x => x.ItemName == _itemName);
            obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
            // The temporary object is only needed long enough to copy the sprite reference. Unity
            // carries out Destroy at the end of the frame.
            Destroy(itemObj);

            // Activation comes last, so the pop-up appears already filled in. From here on, the
            // getter treats this object as taken until something switches it off again.
            obj.SetActive(true);
        }
        else if(_type == 1)
        {
            // Same steps as type 0, but the object comes from pool 02.
            GameObject obj = GetPooledObject02();
            if (obj == null)
            {
                return;
            }

            obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
            GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
            itemObj.AddComponent<ItemScript>();
            ItemScript item = itemObj.GetComponent<ItemScript>();
            item.Item = InventoryManager.Instance.ItemContainer.Weapons.Find(x => x.ItemName == _itemName);
            obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
            Destroy(itemObj);

            obj.SetActive(true);
        }
        else if (_type == 2)
        {
            // Type 2 does exactly what type 0 does.
            GameObject obj = GetPooledObject01();
            if (obj == null)
            {
                return;
            }

            obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
            GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
            itemObj.AddComponent<ItemScript>();
            ItemScript item = itemObj.GetComponent<ItemScript>();
            item.Item = InventoryManager.Instance.ItemContainer.Weapons.Find(x => x.ItemName == _itemName);
            obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
            Destroy(itemObj);

            obj.SetActive(true);
        }
        else if(_type == 3)
        {
            // Type 3 does exactly what type 1 does.
            GameObject obj = GetPooledObject02();
            if (obj == null)
            {
                return;
            }

            obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
            GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
            itemObj.AddComponent<ItemScript>();
            ItemScript item = itemObj.GetComponent<ItemScript>();
            item.Item = InventoryManager.Instance.ItemContainer.Weapons.Find(x => x.ItemName == _itemName);
            obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
            Destroy(itemObj);

            obj.SetActive(true);
        }
    }
    /// <summary>
    /// Same steps as SetPopUpItem, but looks names up in Resources. Type 0 uses pool 01, and types
    /// 1, 2 and 3 use pool 02. The branches are separate ifs, but a value can match only one of
    /// them, so at most one pop-up appears per call.
    /// </summary>
    public void SetPopUpItemResource(string _itemName, int _type)
    {
        _playSound();
        if (_type == 0)
        {
            GameObject obj = GetPooledObject01();
            if (obj == null)
            {
                return;
            }

            obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
            GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
            itemObj.AddComponent<ItemScript>();
            ItemScript item = itemObj.GetComponent<ItemScript>();
            // This lookup uses Resources rather than Weapons.
            item.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _itemName);
            obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
            Destroy(itemObj);

            obj.SetActive(true);
        }

        // Types 1 to 3 share pool 02, so a run of them can use up its pooledAmount02 slots while
        // pool 01 still has free ones.
        if (_type == 1)
        {
            GameObject obj = GetPooledObject02();
            if (obj == null)
            {
                return;
            }

            obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
            GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
            itemObj.AddComponent<ItemScript>();
            ItemScript item = itemObj.GetComponent<ItemScript>();
            item.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _itemName);
            obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
            Destroy(itemObj);

            obj.SetActive(true);
        }

        if (_type == 2)
        {
            GameObject obj = GetPooledObject02();
            if (obj == null)
            {
                return;
            }

            obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
            GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
            itemObj.AddComponent<ItemScript>();
            ItemScript item = itemObj.GetComponent<ItemScript>();
            item.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _itemName);
            obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
            Destroy(itemObj);

            obj.SetActive(true);
        }

        if (_type == 3)
        {
            GameObject obj = GetPooledObject02();
            if (obj == null)
            {
                return;
            }

            obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
            GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
            itemObj.AddComponent<ItemScript>();
            ItemScript item = itemObj.GetComponent<ItemScript>();
            item.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _itemName);
            obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
            Destroy(itemObj);

            obj.SetActive(true);
        }
    }
    /// <summary>
    /// Resources lookup like SetPopUpItemResource, except that the final else sends every value
    /// other than 0 to pool 02, including negatives and values above 3. Every call therefore shows
    /// a pop-up whenever the chosen pool has a free slot.
    /// </summary>
    public void SetPopUpItemBasic(string _itemName, int _type)
    {
        _playSound();
        if (_type == 0)
        {
            GameObject obj = GetPooledObject01();
            if (obj == null)
            {
                return;
            }

            obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
            GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
            itemObj.AddComponent<ItemScript>();
            ItemScript item = itemObj.GetComponent<ItemScript>();
            // Same Resources lookup as the other branches of this method.
            item.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _itemName);
            obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
            Destroy(itemObj);

            obj.SetActive(true);
        }
        else if (_type == 1)
        {
            GameObject obj = GetPooledObject02();
            if (obj == null)
            {
                return;
            }

            obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
            GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
            itemObj.AddComponent<ItemScript>();
            ItemScript item = itemObj.GetComponent<ItemScript>();
            item.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _itemName);
            obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
            Destroy(itemObj);

            obj.SetActive(true);
        }
        else if (_type == 2)
        {
            GameObject obj = GetPooledObject02();
            if (obj == null)
            {
                return;
            }

            obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
            GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
            itemObj.AddComponent<ItemScript>();
            ItemScript item = itemObj.GetComponent<ItemScript>();
            item.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _itemName);
            obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
            Destroy(itemObj);

            obj.SetActive(true);
        }
        else if (_type == 3)
        {
            GameObject obj = GetPooledObject02();
            if (obj == null)
            {
                return;
            }

            obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
            GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
            itemObj.AddComponent<ItemScript>();
            ItemScript item = itemObj.GetComponent<ItemScript>();
            item.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _itemName);
            obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
            Destroy(itemObj);

            obj.SetActive(true);
        }
        else
        {
            // Catch-all branch: unlisted _type values behave exactly like 1, 2 and 3.
            GameObject obj = GetPooledObject02();
            if (obj == null)
            {
                return;
            }

            obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
            GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
            itemObj.AddComponent<ItemScript>();
            ItemScript item = itemObj.GetComponent<ItemScript>();
            item.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _itemName);
            obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
            Destroy(itemObj);

            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Plays the sound, then always takes a pop-up from pool 01 and looks the name up in the Pets
    /// list.
    /// </summary>
    public void SetTamingCard(string _itemName)
    {
        _playSound();

        GameObject obj = GetPooledObject01();
        if (obj == null)
        {
            return;
        }

        obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
        GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
        itemObj.AddComponent<ItemScript>();
        ItemScript item = itemObj.GetComponent<ItemScript>();
        // Pets is searched here, unlike the other methods in this region.
        item.Item = InventoryManager.Instance.ItemContainer.Pets.Find(x => x.ItemName == _itemName);
        obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
        Destroy(itemObj);

        obj.SetActive(true);
    }
    #endregion

    #region NewObtained
    /// <summary>
    /// Only _type 0 does anything: a pool 01 pop-up with a Resources lookup. Every other value
    /// returns at once, and no sound plays in any case.
    /// </summary>
    public void _setItemPopUp(string _itemName, int _type)
    {
        if(_type == 0)
        {
            GameObject obj = GetPooledObject01();
            if (obj == null)
            {
                return;
            }

            obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
            GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
            itemObj.AddComponent<ItemScript>();
            ItemScript item = itemObj.GetComponent<ItemScript>();
            item.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _itemName);
            obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
            Destroy(itemObj);

            obj.SetActive(true);
        }
    }


    /// <summary>
    /// From here on, each method handles one ItemContainer list, always uses pool 01 and plays no
    /// sound. Callers wanting audio have to call _playSound themselves.
    /// </summary>
    public void SetPopUpItemTools(string _itemName)
    {
        GameObject obj = GetPooledObject01();
        if (obj == null)
        {
            return;
        }
    
        obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
        GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
        itemObj.AddComponent<ItemScript>();
        ItemScript item = itemObj.GetComponent<ItemScript>();
        // Tools is searched by exact name, and the first match is used.
        item.Item = InventoryManager.Instance.ItemContainer.Tools.Find(x => x.ItemName == _itemName);
        obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
        Destroy(itemObj);
    
        obj.SetActive(true);
    }
    /// <summary>
    /// Same single-list pattern, searching GeneralTools.
    /// </summary>
    public void SetPopUpItemGeneralTools(string _itemName)
    {
        GameObject obj = GetPooledObject01();
        if (obj == null)
        {
            return;
        }
    
        obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
        GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
        itemObj.AddComponent<ItemScript>();
        ItemScript item = itemObj.GetComponent<ItemScript>();
        item.Item = InventoryManager.Instance.ItemContainer.GeneralTools.Find(x => x.ItemName == _itemName);
        obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
        Destroy(itemObj);
    
        obj.SetActive(true);
    }
    /// <summary>
    /// Shows the same pop-up as SetPopUpItem with type 0, except that no sound plays.
    /// </summary>
    public void SetPopUpItemWeapons(string _itemName)
    {
        GameObject obj = GetPooledObject01();
        if (obj == null)
        {
            return;
        }
    
        obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
        GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
        itemObj.AddComponent<ItemScript>();
        ItemScript item = itemObj.GetComponent<ItemScript>();
        item.Item = InventoryManager.Instance.ItemContainer.Weapons.Find(x => x.ItemName == _itemName);
        obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
        Destroy(itemObj);
    
        obj.SetActive(true);
    }
    /// <summary>
    /// Same single-list pattern, searching WeaponParts.
    /// </summary>
    public void SetPopUpItemWepParts(string _itemName)
    {
        GameObject obj = GetPooledObject01();
        if (obj == null)
        {
            return;
        }
    
        obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
        GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
        itemObj.AddComponent<ItemScript>();
        ItemScript item = itemObj.GetComponent<ItemScript>();
        item.Item = InventoryManager.Instance.ItemContainer.WeaponParts.Find(x => x.ItemName == _itemName);
        obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
        Destroy(itemObj);
    
        obj.SetActive(true);
    }

    /// <summary>
    /// Same single-list pattern, searching GeneralToolParts.
    /// </summary>
    public void SetPopUpItemGenToolParts(string _itemName)
    {
        GameObject obj = GetPooledObject01();
        if (obj == null)
        {
            return;
        }

        obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
        GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
        itemObj.AddComponent<ItemScript>();
        ItemScript item = itemObj.GetComponent<ItemScript>();
        item.Item = InventoryManager.Instance.ItemContainer.GeneralToolParts.Find(x => x.ItemName == _itemName);
        obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
        Destroy(itemObj);

        obj.SetActive(true);
    }

    /// <summary>
    /// Same single-list pattern, searching ToolParts.
    /// </summary>
    public void SetPopUpItemToolParts(string _itemName)
    {
        GameObject obj = GetPooledObject01();
        if (obj == null)
        {
            return;
        }
    
        obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
        GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
        itemObj.AddComponent<ItemScript>();
        ItemScript item = itemObj.GetComponent<ItemScript>();
        item.Item = InventoryManager.Instance.ItemContainer.ToolParts.Find(x => x.ItemName == _itemName);
        obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
        Destroy(itemObj);
    
        obj.SetActive(true);
    }

    /// <summary>
    /// Same single-list pattern, searching Equipment.
    /// </summary>
    public void SetPopUpItemEquipment(string _itemName)
    {
        GameObject obj = GetPooledObject01();
        if (obj == null)
        {
            return;
        }

        obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
        GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
        itemObj.AddComponent<ItemScript>();
        ItemScript item = itemObj.GetComponent<ItemScript>();
        item.Item = InventoryManager.Instance.ItemContainer.Equipment.Find(x => x.ItemName == _itemName);
        obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
        Destroy(itemObj);

        obj.SetActive(true);
    }
    /// <summary>
    /// Same single-list pattern, searching Others.
    /// </summary>
    public void SetPopUpItemOthers(string _itemName)
    {
        GameObject obj = GetPooledObject01();
        if (obj == null)
        {
            return;
        }

        obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
        GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
        itemObj.AddComponent<ItemScript>();
        ItemScript item = itemObj.GetComponent<ItemScript>();
        item.Item = InventoryManager.Instance.ItemContainer.Others.Find(x => x.ItemName == _itemName);
        obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
        Destroy(itemObj);

        obj.SetActive(true);
    }
    /// <summary>
    /// Same single-list pattern, searching Consumables. Like the others, it returns silently when
    /// all pool 01 objects are active.
    /// </summary>
    public void SetPopUpItemConsumables(string _itemName)
    {
        GameObject obj = GetPooledObject01();
        if(obj == null)
        {
            return;
        }

        obj.GetComponentInChildren<Text>().text = "+1       " + _itemName;
        GameObject itemObj = Instantiate(InventoryManager.Instance.itemObject);
        itemObj.AddComponent<ItemScript>();
        ItemScript item = itemObj.GetComponent<ItemScript>();
        item.Item = InventoryManager.Instance.ItemContainer.Consumables.Find(x => x.ItemName == _itemName);
        obj.GetComponentInChildren<Image>().sprite = item.spriteNeutral;
        Destroy(itemObj);

        obj.SetActive(true);
    }
    #endregion
}
