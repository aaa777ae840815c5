using System.Collections.Generic;

/// <summary>
/// Holds the store, created with the game's products and their prices.
/// </summary>
public class ShopManager : Manager<ShopManager> {
	public string[] productIds = { "eternal_energy" };
	public string[] productPrices = { "$2.99" };

	public StoreSystem system;

	public override void Awake () {
		base.Awake();
		var products = new List<Product>();
		for (var i = 0; i < productIds.Length; i++) {
			products.Add(new Product(productIds[i], productPrices[i]));
		}

		system = new StoreSystem(products);
	}
}
