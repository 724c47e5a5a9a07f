/*
 * Holds one store product's display text, price, coin amount and per-store product IDs, written
 * through setters and read back through getters; XMLReader.ReadIAPXML fills most fields from one
 * Product node.
 */
using UnityEngine;

public class IAPData
{
    private string id;
    private string name;
    private string title;
    private string description;

    private string iosProductId;
    private string googleProductId;
    private string amazonProductId;

    /// <summary>
    /// Price is kept as the raw string from the data, not parsed into a number.
    /// </summary>
    private string price;
    /// <summary>
    /// Coins stays 0 until setCoins is called.
    /// </summary>
    private int coins;

    public void setProductName(string pname)
    {
        // Stored upper-cased, so getProductName never returns the original casing; a null argument
        // throws here.
        this.name = pname.ToUpper();
    }
    public void setProductTitle(string ptitle)
    {
        this.title = ptitle;
    }
    public void setProductID(string productId)
    {
        this.id = productId;
    }
    public void setProductDescription(string desc)
    {
        this.description = desc;
    }
    public void setAppleProductID(string productId)
    {
        this.iosProductId = productId;
    }
    public void setGoogleProductID(string productId)
    {
        this.googleProductId = productId;
    }
    public void setAmazonProductID(string productId)
    {
        this.amazonProductId = productId;
    }
    public string getAppleProductID()
    {
        return this.iosProductId;
    }
    public string getGoogleProductID()
    {
        return this.googleProductId;
    }
    public string getAmazonProductID()
    {
        return this.amazonProductId;
    }
    public void setPrice(string pprice)
    {
        this.price = pprice;
    }
    public void setCoins(int pcoins)
    {
        this.coins = pcoins;
    }
    public string getPrice()
    {
        return this.price;
    }
    public string getDescription()
    {
        return this.description;
    }
    public string getProductName()
    {
        return this.name;
    }
    public int getCoins()
    {
        return this.coins;
    }
}
