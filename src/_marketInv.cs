/*
 * Market variant of Inventory that records pointer hover and, when toggled, fades its panel and
 * reloads the market listing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class _marketInv : Inventory
{


	public bool _mouseMarketTest;

	public void PointerExit1()
	{

		_mouseMarketTest = false;

	}

	public void PointerEnter1()
	{




		// Hover counts only while the panel is visible.
		if (canvasGroup.alpha > 0)
		{


			_mouseMarketTest = true;

		}
	}



	public override void Open()
	{
		if (canvasGroup.alpha > 0)
		{
			StartCoroutine("FadeOut");
			PutItemBack();
			HideToolTip();
			canvasGroup.blocksRaycasts = false;


		}
		else
		{
			StartCoroutine("FadeIn");
			canvasGroup.blocksRaycasts = true;



		}

		gameObject.GetComponent<_marketTest> ()._checkMarket ();
	}

}
