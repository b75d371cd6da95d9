using System.Collections.Generic;
using Soomla.Store;

/// <summary>
/// The catalogue: the currency, the remove-ad item bought with money, and the characters at 100
/// of the currency each.
/// </summary>
public class IStoreCredits : IStoreAssets
{
	public const int CHARACTER_PRICE = 100;

	public VirtualCurrency[] GetCurrencies ()
	{
		return new VirtualCurrency[] { new VirtualCurrency (IStoreIDS.VIRTUAL_CURRENCY) };
	}

	public VirtualGood[] GetGoods ()
	{
		List<VirtualGood> goods = new List<VirtualGood> ();
		goods.Add (new LifetimeVG (IStoreIDS.REMOVE_AD, new PurchaseWithMarket (IStoreIDS.BUILD_ID + IStoreIDS.REMOVE_AD)));
		for (int i = 1; i <= 21; i++)
			goods.Add (new LifetimeVG ("char" + i, new PurchaseWithVirtualItem (IStoreIDS.VIRTUAL_CURRENCY, CHARACTER_PRICE)));
		return goods.ToArray ();
	}
}
