/*
 * Runs the player market through GameSparks log events. _checkMarket fills a pool of listing tiles
 * from the server list, naming each tile after its item. _priceCheck and _setBuyItem price a tile
 * for buying, and _buyItem completes the purchase. For selling, _setSellItem fetches prices,
 * _setSellItem1 shows the offer, and _sellItemEnd or _sellItem posts it. When a request fails,
 * _putItemBack returns the items, while _savedItem and _savedAmount hold the item under sale
 * between calls.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;

public class _marketTest : MonoBehaviour
{



	public Inventory _deluxeInventory;
	public Text _itemNameText, _itemQtyText;

	public int _itemQty = 1;

	public Image _itemImage;
	public Text _itemPrice;

	public Text _profit;

	public GameObject _popUpSell, _popUpBuy;


	public Text _itemNameBuyText, _itemQtyBuyText;
	public Image _itemImageBuy;
	public Text _itemPriceBuy;
	public Text _priceBuy;


	string _sellItemName;
	int _sellItemQty;
	int _sellProfit;

	/// <summary>
	/// Item name and full quantity offered in the sell popup; set by _setSellItem and read when the
	/// sale is posted or undone.
	/// </summary>
	string _savedItem;
	int _savedAmount;

	/// <summary>
	/// Per-unit price offered to the seller; _storeSellPrice is the per-unit price shown to a
	/// buyer.
	/// </summary>
	public float _storebuyPrice;

	public float _storeSellPrice;



	public Slider _sliderGO;
	public Slider _sliderBuyGO;


	public static _marketTest instance;



	public void _sellItem()
	{



		// Posts the slider quantity; if the server refuses, the whole saved amount goes back to
		// the inventory.
		new LogEventRequest().SetEventKey("_putItemInStore").SetEventAttribute("_itemName", _savedItem).SetEventAttribute("_itemQty", (int)_sliderGO.value).Send((response) =>
		{

			if (!response.HasErrors)
			{




			}
			else
			{

				_putItemBack(_savedItem, _savedAmount);

			}
		});


	}

	/// <summary>
	/// Uses the largest key not above the absolute value and floors the quotient; for example,
	/// 2,500,000 gives 2M, and smaller values print unchanged.
	/// </summary>
	public static class AbbrevationUtility
	{
		private static readonly SortedDictionary<int, string> abbrevations
			= new SortedDictionary<int, string>
		{
		{1000, "K"},
		{1000000, "M"},
		{1000000000, "B"}
		};


		public static string AbbreviateNumber(float number)
		{
			for (int i = abbrevations.Count - 1; i >= 0; i--)
			{
				KeyValuePair<int, string> pair = abbrevations.ElementAt(i);
				if (Mathf.Abs(number) >= pair.Key)
				{
					return Mathf.FloorToInt(number / pair.Key) + pair.Value;
				}
			}

			return number.ToString();
		}
	}

	/// <summary>
	/// Picks K, M or B by magnitude without rounding; for example, 1500 gives 1.5K and 999 gives
	/// 999. Negatives stay in the first branch.
	/// </summary>
	public static string KMBMaker(double num)
	{
		double _num;
		string _char;

		if (num < 1000)
		{
			_num = num;
			_char = string.Empty;
		}
		else if (num < 1000000)
		{
			_num = num / 1000;
			_char = "K";
		}
		else if (num < 1000000000)
		{
			_num = num / 1000000;
			_char = "M";
		}
		else
		{
			_num = num / 1000000000;
			_char = "B";
		}

		return _num.ToString() + string.Empty + _char;
	}


	void Awake()
	{
		instance = this;
	}


	/// <summary>
	/// Shape of one market list row parsed from the server JSON: item name and available quantity.
	/// </summary>
	[Serializable]
	public class Player
	{
		public string _itemName;
		public int _itemQty;



	}

	public CanvasGroup _canvasGroup;

	public int _pooledAmount;
	private List<GameObject> _pooledObjects;
	public GameObject _pooledObject, _panelTab;

	/// <summary>
	/// Builds the listing tile pool under _panelTab; _checkMarket relies on it existing.
	/// </summary>
	void Start()
	{
		_pooledObjects = new List<GameObject>();

		for (int i = 0; i < _pooledAmount; i++)
		{
			GameObject obj = Instantiate(_pooledObject, _panelTab.transform);
			obj.SetActive(false);
			_pooledObjects.Add(obj);

		}

	}


	/// <summary>
	/// Returns the first inactive tile, or null once all _pooledAmount tiles are shown.
	/// </summary>
	public GameObject GetPooledObject()
	{
		for (int i = 0; i < _pooledObjects.Count; i++)
		{
			if (!_pooledObjects[i].activeInHierarchy)
			{
				return _pooledObjects[i];
			}


		}

		return null;
	}



	public void _checkMarket()
	{


		for (int i = 0; i < _pooledObjects.Count; i++)
		{
			if (_pooledObjects[i].activeInHierarchy)
			{
				_pooledObjects[i].SetActive(false);
			}
		}






		new LogEventRequest().SetEventKey("_retrieveMarketList").Send((response) =>
		{

			if (!response.HasErrors)
			{


				var _data = response.ScriptData.GetGSDataList("_market");
				for (int i = 0; i < _data.Count; i++)
				{
					Player _player = JsonUtility.FromJson<Player>(_data[i].JSON);

					GameObject level = GetPooledObject();

					if (level == null)
					{
						// When there are more rows than tiles, the rest of the list is not shown.
						return;
					}

					level.GetComponentInChildren<Text>().text = KMBMaker(_player._itemQty);

					// The tile's name carries the item name that _priceCheck later reads back.
					level.name = _player._itemName;

					// A throwaway item object resolves the item's sprite by name and is destroyed
					// once the sprite is copied.
					var itemholder = Instantiate(InventoryManager.Instance.itemObject);
					itemholder.AddComponent<ItemScript>();
					ItemScript targetitem = itemholder.GetComponent<ItemScript>();

					targetitem.Item = Inventory_Script._findItem(_player._itemName);

					level.GetComponent<Image>().sprite = targetitem.spriteNeutral;

					Destroy(itemholder);

					level.SetActive(true);

				}





			}
			else
			{

				Debug.Log("Error Loading Player Data...");

			}
		});



	}




	/// <summary>
	/// Fetches the minimum price, maximum price and current market stock for the item, fills the
	/// sell popup, and sets the slider from 1 to the offered amount, starting at the full amount.
	/// On a failed request the items are returned at once.
	/// </summary>
	public void _setSellItem(string _itemName, int _itemQuantity, Sprite _itemSprite)
	{



		new LogEventRequest().SetEventKey("_itemPriceCheck").SetEventAttribute("_itemName", _itemName).Send((response) =>
		{


			if (!response.HasErrors)
			{


				var _data = response.ScriptData;

				int _minValue = _data.GetInt("_minValue").Value;
				int _maxValue = _data.GetInt("_maxValue").Value;
				int _itemQty = _data.GetInt("_itemQty").Value;





				_setSellItem1(_itemName, _minValue, _maxValue, _itemQty, _itemSprite, _itemQuantity);

				_savedItem = _itemName;
				_savedAmount = _itemQuantity;

				_sliderGO.minValue = 1;
				_sliderGO.maxValue = _itemQuantity;
				_sliderGO.value = _sliderGO.maxValue;
			}
			else
			{

				Debug.Log("Error Loading Player Data...");

				_putItemBack(_itemName, _itemQuantity);

			}
		});



	}

	/// <summary>
	/// Adds _savedAmount copies of the saved item back to the inventory through a temporary item
	/// object.
	/// </summary>
	public void _returnItem()
	{

		var itemholder = Instantiate(InventoryManager.Instance.itemObject);
		itemholder.AddComponent<ItemScript>();
		ItemScript targetitem = itemholder.GetComponent<ItemScript>();


		targetitem.Item = Inventory_Script._findItem(_savedItem);

		for (int i = 0; i < _savedAmount; i++)
		{

			_deluxeInventory.AddItem(targetitem);

		}

		Destroy(itemholder);

	}

	public void _updateQuantity()
	{
		_itemQtyText.text = _sliderGO.value.ToString();

		// Profit is the rounded unit price times the chosen count; for example, 27 × 3 = 81.
		var _profitVal = Mathf.Round(_storebuyPrice) * _sliderGO.value;

		_profit.text = _profitVal.ToString();



	}





	public void _sellItemEnd()
	{

		// On success, the rounded unit price times the slider count is added to the coin total; on
		// failure, the slider count goes back to the inventory.
		new LogEventRequest().SetEventKey("_putItemInStore").SetEventAttribute("_itemName", _savedItem).SetEventAttribute("_itemQty", (int)_sliderGO.value).Send((response) =>
		{

			if (!response.HasErrors)
			{

				var _thellCoins = Mathf.Round(_storebuyPrice) * _sliderGO.value;




				GameSparksManager.instance._thellCoins = GameSparksManager.instance._thellCoins + (int)_thellCoins;



				PlayerStats.instance._updateCoins();

			}
			else
			{

				_putItemBack(_savedItem, (int)_sliderGO.value);

				Inventory_Script.Instance.SaveInventory();

				_popUpSell.SetActive(false);

			}
		});




		// These steps follow the Send call rather than its callback. Any amount not chosen on the
		// slider is returned (10 offered and 4 sold puts 6 back), then the inventory is saved, the
		// popup closed and the list reloaded.
		int _leftOverQuantity;



		if (_sliderGO.value == _savedAmount)
		{



		}
		else
		{

			_leftOverQuantity = _savedAmount - (int)_sliderGO.value;








			var itemholder = Instantiate(InventoryManager.Instance.itemObject);
			itemholder.AddComponent<ItemScript>();
			ItemScript targetitem = itemholder.GetComponent<ItemScript>();


			targetitem.Item = Inventory_Script._findItem(_savedItem);





			for (int i = 0; i < _leftOverQuantity; i++)
			{

				_deluxeInventory.AddItem(targetitem);

			}










			Destroy(itemholder);

		}










		Inventory_Script.Instance.SaveInventory();
		_popUpSell.SetActive(false);




		_checkMarket();



	}




	/// <summary>
	/// Sets the sell offer at 30% of a stock-scaled price, never below 1. Stock above 1000 uses the
	/// minimum and stock of exactly 1 uses the maximum. Otherwise the price is the maximum minus
	/// the stock's share of the range: min 10, max 110 and stock 200 give 110 − 20 = 90, then 27
	/// per unit.
	/// </summary>
	public void _setSellItem1(string _itemName, int _minValue, int _maxValue, int _itemQty, Sprite _itemSprite, int _amount)
	{

		_itemNameText.text = _itemName;
		_itemQtyText.text = _amount.ToString();

		_itemImage.sprite = _itemSprite;



		if (_itemQty > 1000)
		{


			float _newPrice = _minValue * 0.3f;

			if (_newPrice < 1)
			{
				_newPrice = 1;

			}



			_itemPrice.text = Mathf.Round(_newPrice).ToString();



			var _profitVal = Mathf.Round(_newPrice) * _amount;

			_profit.text = _profitVal.ToString();



			_popUpSell.SetActive(true);





			_storebuyPrice = Mathf.Round(_newPrice);








		}
		else if (_itemQty == 1)
		{

			float _newPrice = _maxValue * 0.3f;

			if (_newPrice < 1)
			{
				_newPrice = 1;

			}

			_itemPrice.text = Mathf.Round(_newPrice).ToString();

			var _profitVal = Mathf.Round(_newPrice) * _amount;

			_profit.text = _profitVal.ToString();

			_popUpSell.SetActive(true);



			_storebuyPrice = Mathf.Round(_newPrice);
		}
		else
		{



			// Stock of 0 or less also lands here, giving a ratio of 0 or below and so a price at
			// or above the maximum.
			float _percentage = (float)_itemQty / 1000;

			float _minusPrice = _maxValue - _minValue;

			float _minusValue = _maxValue - Mathf.Round(_percentage * _minusPrice);







			float _newPrice = _minusValue * 0.3f;

			if (_newPrice < 1)
			{
				_newPrice = 1;

			}







			_itemPrice.text = Mathf.Round(_newPrice).ToString();





			_popUpSell.SetActive(true);


			_storebuyPrice = Mathf.Round(_newPrice);


			_profit.text = (Mathf.Round(_newPrice) * _amount).ToString();












		}




	}

	/// <summary>
	/// Adds _itemQuantity copies of the named item to _deluxeInventory; zero or a negative count
	/// adds nothing.
	/// </summary>
	public void _putItemBack(string _itemName, int _itemQuantity)
	{



		var itemholder = Instantiate(InventoryManager.Instance.itemObject);
		itemholder.AddComponent<ItemScript>();
		ItemScript targetitem = itemholder.GetComponent<ItemScript>();


		targetitem.Item = Inventory_Script._findItem(_itemName);

		for (int i = 0; i < _itemQuantity; i++)
		{

			_deluxeInventory.AddItem(targetitem);

		}

		Destroy(itemholder);






	}

	/// <summary>
	/// The tile's object name is the item name set in _checkMarket, and its sprite comes from the
	/// tile's Image.
	/// </summary>
	public void _priceCheck(GameObject _self)
	{


		string _name = _self.name;





		new LogEventRequest().SetEventKey("_itemPriceCheck").SetEventAttribute("_itemName", _name).Send((response) =>
		{

			if (!response.HasErrors)
			{


				var _data = response.ScriptData;

				int _minValue = _data.GetInt("_minValue").Value;
				int _maxValue = _data.GetInt("_maxValue").Value;
				int _itemQty = _data.GetInt("_itemQty").Value;





				_setBuyItem(_name, _minValue, _maxValue, _itemQty, _self.GetComponent<Image>().sprite);

			}
			else
			{

				Debug.Log("Error Loading Player Data...");

			}
		});


	}


	/// <summary>
	/// The buy price uses the same stock scaling as selling but without the 30% factor, so min 10,
	/// max 110 and stock 200 give 90 per unit. The slider allows 1 up to the stock, capped at 10.
	/// </summary>
	public void _setBuyItem(string _itemName, int _minValue, int _maxValue, int _itemQty, Sprite _sprite)
	{



		_itemNameBuyText.text = _itemName;
		_itemQtyBuyText.text = _itemQty.ToString();

		_itemImageBuy.sprite = _sprite;



		if (_itemQty > 1000)
		{

			_itemPrice.text = _minValue.ToString();




			_storeSellPrice = _minValue;



			_itemPriceBuy.text = _storeSellPrice.ToString();



		}
		else if (_itemQty == 1)
		{



			_itemPriceBuy.text = _maxValue.ToString();





			_storeSellPrice = _maxValue;



			_itemPriceBuy.text = _storeSellPrice.ToString();



		}
		else
		{

			float _percentage = (float)_itemQty / 1000;

			float _minusPrice = _maxValue - _minValue;

			_storeSellPrice = Mathf.Round(_maxValue - (_minusPrice * _percentage));

			_itemPriceBuy.text = _storeSellPrice.ToString();



		}

		if (_itemQty < 10)
		{
			_sliderBuyGO.maxValue = _itemQty;
			_sliderBuyGO.minValue = 1;

		}
		else
		{

			_itemQtyBuyText.text = 10.ToString();

			_sliderBuyGO.maxValue = 10;
			_sliderBuyGO.minValue = 1;
		}



		// The slider ends at 1 after the popup opens, matching the single-unit price written to
		// _priceBuy.
		_sliderBuyGO.value = 2;

		_priceBuy.text = _storeSellPrice.ToString();




		_popUpBuy.SetActive(true);

		_sliderBuyGO.value = 1;
	}

	public void _buyItem()
	{


		// The total is the count times the rounded unit price, raised to 1 if smaller; the coin
		// check runs locally before any request.
		int _price = (int)_sliderBuyGO.value * (int)Mathf.Round(_storeSellPrice);

		if (_price < 1)
		{

			_price = 1;
		}






		if (_price <= GameSparksManager.instance._thellCoins)
		{



			new LogEventRequest().SetEventKey("_buyItem").SetEventAttribute("_itemName", _itemNameBuyText.text).SetEventAttribute("_itemQty", (int)_sliderBuyGO.value).Send((response) =>
			{
				if (!response.HasErrors)
				{

					var _data = response.ScriptData;

					var _status = _data.GetInt("_status").Value;

					// Status 0 from the server closes the popup with no coins taken and no items
					// added.
					if (_status == 0)
					{

						_popUpBuy.SetActive(false);


					}
					else
					{

						GameSparksManager.instance._thellCoins = GameSparksManager.instance._thellCoins - _price;

						PlayerStats.instance._updateCoins();


						var _item = Instantiate(InventoryManager.Instance.itemObject);
						_item.AddComponent<ItemScript>();
						ItemScript targetitem = _item.GetComponent<ItemScript>();



                    // Herbs are looked up among consumables, and every other name among resources.
                    if (_itemNameBuyText.text == "Herbs") {




						targetitem.Item = InventoryManager.Instance.ItemContainer.Consumables.Find(x => x.ItemName == _itemNameBuyText.text);
                    }else{

						targetitem.Item = InventoryManager.Instance.ItemContainer.Resources.Find(x => x.ItemName == _itemNameBuyText.text);

					}




						for (int i = 0; i < (int)_sliderBuyGO.value; i++)
						{

							_deluxeInventory.AddItem(targetitem);

						}

						Destroy(_item);

						_checkMarket();



						_popUpBuy.SetActive(false);
						Inventory_Script.Instance.SaveInventory();
					}

				}
				else
				{

					_popUpBuy.SetActive(false);

				}
			});




		}
		else
		{

			_errorScript.instance._sendError("not enough thell coins");

		}





	}

	/// <summary>
	/// Keeps the count and total in step with the buy slider; for example, 4 × 90 = 360.
	/// </summary>
	public void _updateBuySlider()
	{
		_itemQtyBuyText.text = _sliderBuyGO.value.ToString();
		_priceBuy.text = (Mathf.Round(_storeSellPrice) * _sliderBuyGO.value).ToString();

	}




}
