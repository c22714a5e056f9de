/*
 * Runs a carousel of planes: hides every product at the off-screen position, then shows the
 * selected one with its animations.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour {

	public RectTransform showPos, outPos;

	[SerializeField]
	private MyProduct[] products;

	private int current_index;

	public void InitMe()
	{
		// An empty saved plane falls back to "default" before matching.
		if (DataManager.instance.playerData.plane == string.Empty)
		{
			DataManager.instance.playerData.plane = "default";
		}

		HideAll();
		// The last matching product wins; if none matches, current_index keeps its previous value.
		for (int i = 0; i < products.Length; i++)
		{
			if (products[i].isMe(DataManager.instance.playerData.plane))
			{
				current_index = i;
			}
		}
		ShowProduct(0.5f);
		print(outPos);
	}

	public void GoLeft()
	{
		HideAll();
		// Wraps around: with three products, going left from 0 lands on 2.
		current_index--;
		if (current_index < 0)
			current_index = products.Length - 1;
		ShowProduct(0);
	}

	public void GoRight()
	{
		HideAll();
		current_index++;
		// Going right past the last product returns to 0.
		if (current_index > products.Length - 1)
			current_index = 0;
		
		ShowProduct(0);
	}

	/// <summary>
	/// Every product, including the one about to be shown, is moved out and its propeller stopped
	/// before one is shown.
	/// </summary>
	private void HideAll()
	{
		foreach (MyProduct product in products)
		{
			product.SetPos(outPos);
			product.StopPropeller();
		}
	}

	private void ShowProduct(float delay)
	{
		products[current_index].gameObject.SetActive(true);
		products[current_index].ResetText();
		products[current_index].SetPos(showPos);
		products[current_index].ChecIfSelected();
		products[current_index].ShowStatAndNameAnim(delay);
		products[current_index].ActivatePropeller();
	}
}
