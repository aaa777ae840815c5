// Stand-in for the billing plugin's product: an id and its price text.
public class Product {
	public string id;
	string price;

	public Product(string id, string price) {
		this.id = id;
		this.price = price;
	}

	public string getPrice() { return price; }
}
