using Soomla.Store;

/// <summary>
/// The game's calls into the store; items are named by their ids in IStoreIDS.
/// </summary>
public static class IStore
{
	public static void Give (string itemId, int amount)
	{
		StoreInventory.GiveItem (itemId, amount);
	}

	public static void Buy (string itemId)
	{
		StoreInventory.BuyItem (itemId);
	}

	public static void Restore ()
	{
		SoomlaStore.RestoreTransactions ();
	}

	public static bool IsPurchased (string itemId)
	{
		return StoreInventory.GetItemBalance (itemId) > 0;
	}

	public static int GetBalance (string itemId)
	{
		return StoreInventory.GetItemBalance (itemId);
	}
}
