/// <summary>
/// Product type.
/// </summary>
public enum ProductType {
	/// <summary>
	/// Consumables can be bought again; non-consumables are owned once.
	/// </summary>
	Consumable = 0,
	NonConsumable = 1
}
