/*
 * Holds the item database and the state shared by every inventory panel: the slot being dragged
 * (From, To, Clicked, MovingSlot), the split dialog, the tooltip objects and the prefabs for item
 * holders and dropped pickups. Awake reads Resources/ItemDatabase.xml into ItemContainer, so it
 * must run before anything creates an item.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class InventoryManager : MonoBehaviour {
	public static InventoryManager Instance;

	public ItemContainer ItemContainer;

	// Throwaway holder for a new ItemScript, and the pickup dropped on the ground.
	public GameObject itemObject;
	public GameObject dropItem;

	public Canvas canvas;
	public GameObject tooltipObject;
	public Text visualTextObject;
	public Text sizeTextObject;
	public GameObject _petToolTip;

	public GameObject selectStackSize;
	public Text stackText;
	public int SplitAmount;

	public Slot From;
	public Slot To;
	public Slot MovingSlot;
	public GameObject Clicked;
	public GameObject HoverObject;
	// Object holding the _uniqueItem of the card being moved.
	public GameObject _petScript;

	/// <summary>
	/// Size of the clicked stack, the most the split dialog can take.
	/// </summary>
	public int MaxStackCount {
		get { return Clicked.GetComponent<Slot>().Items.Count; }
	}

	void Awake() {
		Instance = this;

		TextAsset _database = Resources.Load<TextAsset>("ItemDatabase");
		XmlSerializer _serializer = new XmlSerializer(typeof(ItemContainer));
		using (StringReader _reader = new StringReader(_database.text)) {
			ItemContainer = (ItemContainer)_serializer.Deserialize(_reader);
		}
	}
}
