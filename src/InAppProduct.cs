/// <summary>
/// Stores Transaction Receipt Returned Back From Android Market 
/// </summary>
public class InAppProduct
{
	public string productIdentifier;
	public string title;
	public string description;
	public string price;
	public string currencySymbol;
	public string currencyCode;
	public string formattedPrice;
	public string type;
	public string token;
	
	/// <summary>
	/// Built from a purchase record, it fills only the product id and, as its title, the package
	/// name.
	/// </summary>
	public InAppProduct(GooglePurchase store)
    {
        productIdentifier = store.productId;
        title = store.packageName;
    }

    /// <summary>
    /// Built from a store listing, it fills the id, title, description, and the price split into
    /// value and symbol; the currency code is not set.
    /// </summary>
    public InAppProduct(GoogleSkuInfo store)
    {
        productIdentifier = store.productId;
        title = store.title;
        description = store.description;

        string value;
        string symbol;
        // FloatParseTool splits the store's price text into a numeric part and a currency symbol.
        GetPriceAndCurrecySymbol(store.price, out value, out symbol);

        price = value;
        currencySymbol = symbol;
    }

	public void GetPriceAndCurrecySymbol(string iPrice, out string oValue, out string oSymbol)
	{
       FloatParseTool.GetPriceAndCurrecySymbol(iPrice, out oValue, out oSymbol);
	}

	/// <summary>
	/// To String Override Method ( To Print out easy to read About <see cref="T:InAppProduct"/>).
	/// </summary>
	/// <returns>
	/// String representing the <see cref="T:InAppProduct"/>
	/// </returns>
	public override string ToString()
	{
		// Fields that neither constructor sets, such as formattedPrice and currencyCode, print
		// empty unless they are assigned elsewhere.
		return string.Format("<StoreKitProduct>\nID: {0}\nTitle: {1}\nDescription: {2}\nPrice: {3}\nCurrency Symbol: {4}\nFormatted Price: {5}\nCurrency Code: {6}",
		                     productIdentifier,
		                     title,
		                     description,
		                     price, 
		                     currencySymbol,
		                     formattedPrice,
		                     currencyCode);
	}
}

/// <summary>
/// Supplies the fixed list of thirteen product IDs known locally: six coin packs, six gold packs
/// and infinitecredits.
/// </summary>
public static class InAppProductsRegistry
{
    public static string[] GetLocalProductsIDS()
    {
        return new string[] { "coin1", "coin2", "coin3", "coin4", "coin5", "coin6", "gold1", "gold2", "gold3", "gold4", "gold5", "gold6",
        "infinitecredits"};
    }
}
