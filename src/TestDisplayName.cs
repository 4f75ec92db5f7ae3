/*
 * Loads the signed-in player's account from GameSparks at Start and shows the name, ID, creation
 * date, server time, flag and profile picture, then lets the player change the name, picture and
 * flag. CurPic and CurFlag mirror the script-data keys myKey and Flag, and every change request
 * sends both keys. Each setter therefore resends the other key's current value. The remaining
 * methods fire GameSparks log events that save or load inventory text, record room objects and
 * report experience, and they ignore successful responses.
 */
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Core;
using System;
using UnityEngine;
using UnityEngine.UI;

public class TestDisplayName : MonoBehaviour {

	public static TestDisplayName instance;

	public string name = "Item name";
	public int quantity;

	public string InventoryItems;
	/// <summary>
	/// CurPic mirrors myKey and CurFlag mirrors Flag; ChangeFlag and the ChangePic methods read
	/// them so they can resend both keys together.
	/// </summary>
	public int CurPic,CurFlag;
	public GameObject LB_FOR;
	public Text DisplayNameText, PlayerID, DisplayName1;
	public Image ProfilePic, ProfilePic1, FlagPic;
	public Sprite ProPic1,ProPic2,ProPic3, ProPic4, ProPic5, ProPic6, ProPic7, ProPic8, ProPic9, ProPic10;
	public GameObject  SetDisplayName;
	public InputField DisplayName2;
	public GameObject PopUpEmpty;

	public Text TimeText, CreationDate;
	DateTime dateTime;

	public GameObject Inventory;

	private void Awake()
	{
		instance = this;
	}

	public void Start () {
		// The callback runs when the response arrives, after Start has returned, so the labels
		// keep their scene values until then.
		new AccountDetailsRequest().Send((response) =>
		{
			if (!response.HasErrors)
			{
				string dName = response.DisplayName;

				// A null display name opens the naming panel, and the rest of the UI is still
				// filled in below.
				if(response.DisplayName == null)
				{
					SetDisplayName.SetActive(true);
				}	

				// The shown ID is the account's user ID with a leading hash.
				var playerId = "#" + response.UserId;

				var curScriptData = response.ScriptData;

				// Both script-data longs must be present, because Value on an empty result throws
				// and stops the rest of this callback.
				long creationTime = curScriptData.GetLong("creationDate").Value;
				// The value is milliseconds since the Unix epoch in UTC; for example, 86400000
				// gives 2 January 1970, shown as 02/01/1970.
				System.DateTime theCreationDate = new System.DateTime(1970,1,1,0,0,0,DateTimeKind.Utc).AddMilliseconds(creationTime);
				CreationDate.text = theCreationDate.ToString("dd/MM/yyyy");

				long ServerTime = curScriptData.GetLong("ServerTime").Value;
				System.DateTime theServerTime = new System.DateTime(1970,1,1,0,0,0,DateTimeKind.Utc).AddMilliseconds(ServerTime);
				// Shown in UTC, with no conversion to local time.
				TimeText.text = theServerTime.ToString("HH:mm:ss");

				if(curScriptData.GetInt("Flag").HasValue)
				{
					int myCurFlag = curScriptData.GetInt("Flag").Value;
					CurFlag = myCurFlag;
					// The flag number names a sprite under Resources, so Flag 7 loads FlagIcons/7;
					// a missing asset leaves the sprite null.
					FlagPic.sprite = Resources.Load<Sprite>("FlagIcons/"+myCurFlag);
					LB_FOR.GetComponent<LB_FOR>().FlagN = myCurFlag;
				}
				
				if(curScriptData.GetInt("myKey").HasValue)
				{
					int myPro = curScriptData.GetInt("myKey").Value;
					// CurPic accepts any stored value, but only 1 through 10 match a branch below;
					// other values leave both profile images and ProfileNumber unchanged.
					CurPic = myPro;

					if(myPro == 1)
					{
						ProfilePic.sprite = ProPic1;
						ProfilePic1.sprite = ProPic1;
						LB_FOR.GetComponent<LB_FOR>().ProfileNumber = 1;
					}if(myPro == 2)
					{
						ProfilePic.sprite = ProPic2;
						ProfilePic1.sprite = ProPic2;
						LB_FOR.GetComponent<LB_FOR>().ProfileNumber = 2;
					}if(myPro == 3)
					{
						ProfilePic.sprite = ProPic3;
						ProfilePic1.sprite = ProPic3;
						LB_FOR.GetComponent<LB_FOR>().ProfileNumber = 3;
					}if(myPro == 4)
					{
						ProfilePic.sprite = ProPic4;
						ProfilePic1.sprite = ProPic4;
						LB_FOR.GetComponent<LB_FOR>().ProfileNumber = 4;
					}if(myPro == 5)
					{
						ProfilePic.sprite = ProPic5;
						ProfilePic1.sprite = ProPic5;
						LB_FOR.GetComponent<LB_FOR>().ProfileNumber = 5;
					}if(myPro == 6)
					{
						ProfilePic.sprite = ProPic6;
						ProfilePic1.sprite = ProPic6;
						LB_FOR.GetComponent<LB_FOR>().ProfileNumber = 6;
					}if(myPro == 7)
					{
						ProfilePic.sprite = ProPic7;
						ProfilePic1.sprite = ProPic7;
						LB_FOR.GetComponent<LB_FOR>().ProfileNumber = 7;
					}if(myPro == 8)
					{
						ProfilePic.sprite = ProPic8;
						ProfilePic1.sprite = ProPic8;
						LB_FOR.GetComponent<LB_FOR>().ProfileNumber = 8;
					}if(myPro == 9)
					{
						ProfilePic.sprite = ProPic9;
						ProfilePic1.sprite = ProPic9;
						LB_FOR.GetComponent<LB_FOR>().ProfileNumber = 9;
					}if(myPro == 10)
					{
						ProfilePic.sprite = ProPic10;
						ProfilePic1.sprite = ProPic10;
						LB_FOR.GetComponent<LB_FOR>().ProfileNumber = 10;
					}
				}

				DisplayNameText.text = dName;
				DisplayName1.text = dName;
				PlayerID.text = playerId;
						
			}
			else
			{
				// Failures are only logged, and the UI keeps its scene values.
				Debug.Log("Error");
				Debug.Log(response.Errors);
			}
		});

		
	}


	/// <summary>
	/// An empty input shows a popup; otherwise this sets the display name along with script data
	/// that writes myKey as 1 and Flag as CurFlag.
	/// </summary>
	public void SetDisplayName1()
	{
		if(DisplayName2.text == string.Empty)
		{
			PopUpEmpty.SetActive(true);
		}
		else
		{
			new ChangeUserDetailsRequest()
		.SetScriptData(new GSRequestData()
    	.AddNumber("Flag", CurFlag)
		.AddNumber("myKey", 1))
		.SetDisplayName(DisplayName2.text)
		.Send((response) =>
		{
			// The labels and naming panel change only after the server accepts the name; on error
			// the panel stays open and the error is logged.
			if (!response.HasErrors)
			{
				DisplayNameText.text = DisplayName2.text;
				DisplayName1.text = DisplayName2.text;
				SetDisplayName.SetActive(false);
			}
			else
			{
				Debug.Log(response.Errors);
			}
		});
		}
	}

	/// <summary>
	/// Stores picture 1 locally and on the server and resends the current flag; the profile images
	/// are not changed here, and the response is ignored.
	/// </summary>
	public void ChangePic1()
	{
		CurPic = 1;
		new ChangeUserDetailsRequest()
		.SetScriptData(new GSRequestData()
		.AddNumber("Flag", CurFlag)
		.AddNumber("myKey",CurPic))
		.Send((response) =>
		{
			if (!response.HasErrors)
			{
			}
			else
			{
				
			}
		});
	}

	/// <summary>
	/// Follows the ChangePic1 pattern with value 2; ChangePic3 through ChangePic10 do the same with
	/// their own numbers.
	/// </summary>
	public void ChangePic2()
	{
		CurPic = 2;
		new ChangeUserDetailsRequest()
		.SetScriptData(new GSRequestData()
		.AddNumber("Flag", CurFlag)
		.AddNumber("myKey",CurPic))
		.Send((response) =>
		{
			if (!response.HasErrors)
			{
			}
			else
			{
				
			}
		});
	}

	public void ChangePic3()
	{
		CurPic = 3;
		new ChangeUserDetailsRequest()
		.SetScriptData(new GSRequestData()
		.AddNumber("Flag", CurFlag)
		.AddNumber("myKey",CurPic))
		.Send((response) =>
		{
			if (!response.HasErrors)
			{
			}
			else
			{
				
			}
		});
	}

	public void ChangePic4()
	{
		CurPic = 4;
		new ChangeUserDetailsRequest()
		.SetScriptData(new GSRequestData()
		.AddNumber("Flag", CurFlag)
		.AddNumber("myKey",CurPic))
		.Send((response) =>
		{
			if (!response.HasErrors)
			{
			}
			else
			{
				
			}
		});
	}

	public void ChangePic5()
	{
		CurPic = 5;
		new ChangeUserDetailsRequest()
		.SetScriptData(new GSRequestData()
		.AddNumber("Flag", CurFlag)
		.AddNumber("myKey",CurPic))
		.Send((response) =>
		{
			if (!response.HasErrors)
			{
			}
			else
			{
				
			}
		});
	}

	public void ChangePic6()
	{
		CurPic = 6;
		new ChangeUserDetailsRequest()
		.SetScriptData(new GSRequestData()
		.AddNumber("Flag", CurFlag)
		.AddNumber("myKey",CurPic))
		.Send((response) =>
		{
			if (!response.HasErrors)
			{
			}
			else
			{
				
			}
		});
	}

	public void ChangePic7()
	{
		CurPic = 7;
		new ChangeUserDetailsRequest()
		.SetScriptData(new GSRequestData()
		.AddNumber("Flag", CurFlag)
		.AddNumber("myKey",CurPic))
		.Send((response) =>
		{
			if (!response.HasErrors)
			{
			}
			else
			{
				
			}
		});
	}
	
	public void ChangePic8()
	{
		CurPic = 8;
		new ChangeUserDetailsRequest()
		.SetScriptData(new GSRequestData()
		.AddNumber("Flag", CurFlag)
		.AddNumber("myKey",CurPic))
		.Send((response) =>
		{
			if (!response.HasErrors)
			{
			}
			else
			{
				
			}
		});
	}

	public void ChangePic9()
	{
		CurPic = 9;
		new ChangeUserDetailsRequest()
		.SetScriptData(new GSRequestData()
		.AddNumber("Flag", CurFlag)
		.AddNumber("myKey",CurPic))
		.Send((response) =>
		{
			if (!response.HasErrors)
			{
			}
			else
			{
				
			}
		});
	}

	/// <summary>
	/// This is the highest value that Start maps to a sprite.
	/// </summary>
	public void ChangePic10()
	{
		CurPic = 10;
		new ChangeUserDetailsRequest()
		.SetScriptData(new GSRequestData()
		.AddNumber("Flag", CurFlag)
		.AddNumber("myKey",CurPic))
		.Send((response) =>
		{
			if (!response.HasErrors)
			{
			}
			else
			{
				
			}
		});
	}

	/// <summary>
	/// Updates the leaderboard component, CurFlag and the flag sprite before sending, so the local
	/// view changes even if the request fails; CurPic is resent unchanged.
	/// </summary>
	public void ChangeFlag(int k)
	{
		LB_FOR.GetComponent<LB_FOR>().FlagN = k;
		CurFlag = k;
		FlagPic.sprite = Resources.Load<Sprite>("FlagIcons/"+k);
		new ChangeUserDetailsRequest()
		.SetScriptData(new GSRequestData()
		.AddNumber("myKey",CurPic)
		.AddNumber("Flag", CurFlag))
		.Send((response) =>
		{
			if (!response.HasErrors)
			{
			}
			else
			{
				
			}
		});
	}

	/// <summary>
	/// Sends the current InventoryItems string under the SAVEINV event, and nothing happens on
	/// either result.
	/// </summary>
	public void SaveInventory()
	{

		new LogEventRequest()
        .SetEventKey("SAVEINV")
		.SetEventAttribute("SAVEINV", InventoryItems)
        .Send((response) =>
        {
            if (!response.HasErrors)
            {
				
            }
        });
	}

	public void LoadInventory()
	{

	new LogEventRequest()
    .SetEventKey("LOADINV")
	.Send((response) =>
    {
		if(!response.HasErrors)
		{
			GSData data = response.ScriptData;
			string items = data.GetString("Inventory");
			// The fetched text is stored in LoadItems before LoadInventory is called on the same
			// component.
			Inventory.GetComponent<Inventory_Script>().LoadItems = items;
			Inventory.GetComponent<Inventory_Script>().LoadInventory();
		}
		else
		{
		}
	});
	}

	/// <summary>
	/// Sends 30 separate _roomCreation events for i from 0 to 29, filling every attribute from i;
	/// for i = 5, the number, type, health and rotation are 5 and the name and position are the
	/// string "5".
	/// </summary>
	public void _createRoom()
	{
		for(int i =0;i<30;i++)
		{
		int _objNumber = i;
		string _objName = i.ToString();
		int _objType = i;
		int _objHealth = i;
		string _objPos = i.ToString();
		int _objRot = i;

		new LogEventRequest()
        .SetEventKey("_roomCreation")
		.SetEventAttribute("_objNumber", _objNumber)
		.SetEventAttribute("_objName", _objName)
		.SetEventAttribute("_objType", _objType)
		.SetEventAttribute("_objHealth", _objHealth)
		.SetEventAttribute("_objPos", _objPos)
        .SetEventAttribute("_objRot", _objRot)
        .Send((response) =>
        {
            if (!response.HasErrors)
            {
				
            }
        });
		}
	}

	/// <summary>
	/// Sends one _roomCreation event with the caller's values, adds _objState, and passes _objType
	/// as a string, unlike _createRoom.
	/// </summary>
	public void _genList(int _objNumber, string _objName, string _objType, int _objHealth, string _objPos, int _objRot, int _objState)
	{
		new LogEventRequest()
        .SetEventKey("_roomCreation")
		.SetEventAttribute("_objNumber", _objNumber)
		.SetEventAttribute("_objName", _objName)
		.SetEventAttribute("_objType", _objType)
		.SetEventAttribute("_objHealth", _objHealth)
		.SetEventAttribute("_objPos", _objPos)
		.SetEventAttribute("_objRot", _objRot)
		.SetEventAttribute("_objState", _objState)
        .Send((response) =>
        {
            if (!response.HasErrors)
            {

            }
        });
	}

	

	/// <summary>
	/// Reports category experience together with an object number and its health under _addExp;
	/// results are ignored.
	/// </summary>
	public void _sendExp(int _catType, int _exp, int _objNmb, int _objHp)
	{

	new LogEventRequest()
        .SetEventKey("_addExp")
		.SetEventAttribute("_categoryType", _catType)
		.SetEventAttribute("_categoryExp", _exp)
		.SetEventAttribute("_objectNmb", _objNmb)
		.SetEventAttribute("_objectHealth", _objHp)
        .Send((response) =>
        {
            if (!response.HasErrors)
            {

            }
        });
	}

	/// <summary>
	/// Sends only a category number and its experience under _addBasicExp.
	/// </summary>
	public void _sendBasixExp(int _catType, int _exp)
	{

	new LogEventRequest()
        .SetEventKey("_addBasicExp")
		.SetEventAttribute("_ctgNmb", _catType)
		.SetEventAttribute("_ctgExp", _exp)
        .Send((response) =>
        {
            if (!response.HasErrors)
            {

            }
        });
	}

	public void _sendCombatExp(int _rawExp, int _choExp, int _knifeExp, int _axeExp, int _spearExp, int _clubExp, int _malletExp, int _bowExp,  string _objNumber)
	{
		// Convert.ToInt32 turns "12" into 12, returns 0 for null, and throws FormatException for
		// non-numeric text before any request is built.
		int objNmb = System.Convert.ToInt32(_objNumber);
		new LogEventRequest()
        .SetEventKey("_addCombatExp")
		.SetEventAttribute("_rawAtkExp", _rawExp)
		.SetEventAttribute("_choAtkExp", _choExp)
		.SetEventAttribute("_axeAtkExp", _axeExp)
		.SetEventAttribute("_knifeAtkExp", _knifeExp)
		.SetEventAttribute("_spearAtkExp", _spearExp)
		.SetEventAttribute("_clubAtkExp", _clubExp)
		.SetEventAttribute("_malletAtkExp", _malletExp)
		.SetEventAttribute("_bowAtkExp", _bowExp)
		.SetEventAttribute("_objectNmb", objNmb)
        .Send((response) =>
        {
            if (!response.HasErrors)
            {

            }
        });
	}
}
