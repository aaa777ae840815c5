// Stand-in for the billing plugin's store: it answers unpaid, so nothing is bought; only a test may mark a product owned.
using System;
using System.Collections.Generic;
using UnityEngine;

public class StoreSystem {
	public event Action onPurchaseDone, onPurchaseFail, onInventoryLoaded, onRestoreDone;
	List<Product> products;
	List<string> owned = new List<string>();
	bool loaded;

	public StoreSystem(List<Product> products) {
		this.products = products;
		later(() => { loaded = true; onInventoryLoaded?.Invoke(); });
	}

	public bool owns(string id) { return owned.Contains(id); }
	public void purchase(string id) { later(() => onPurchaseFail?.Invoke()); }
	public void RestoreProducts() { later(() => onRestoreDone?.Invoke()); }
	public bool wasInventoryLoaded() { return loaded; }
	public Product getProduct(string id) { return products.Find(p => p.id == id); }
	public void setOwnedForTest(string id) { owned.Add(id); }

	// Store answers come on a later frame, as from a real store.
	static void later(Action action) {
		Action once = null;
		once = () => { Host.frame -= once; action(); };
		Host.frame += once;
	}
}
