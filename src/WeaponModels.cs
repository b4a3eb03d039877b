/// <summary>
/// Gun indices of the throwables; the indices below 6 are snipers.
/// </summary>
public enum WeaponModels {
	Grenade = 6,
	Smokecan = 7
}
