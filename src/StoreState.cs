/// <summary>
/// The store's panels; StoreBuyBullets is the bullet dialog over the weapons panel.
/// </summary>
public enum StoreState {
	StoreSetting,
	StoreMedical,
	StoreWeapons,
	StoreCoins,
	StoreBuyBullets
}
