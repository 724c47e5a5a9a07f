/*
 * Loads the IAP_Details text asset from Resources, parses it as XML and copies each Product
 * element's text and attributes into StoreData's iapData entries in document order.
 */
using System.Xml;
using UnityEngine;


public class XMLReader
{
	
	public void ReadIAPXML()
	{
		// cnt pairs the n-th Product node with iapData[n], so the array needs at least as many
		// non-null entries as there are nodes.
		int cnt =0;
		TextAsset text = (TextAsset) Resources.Load("IAP_Details", typeof(TextAsset));

		XmlDocument xmlDoc = new XmlDocument ();
		xmlDoc.LoadXml (text.text);
		XmlNodeList bookList = xmlDoc.DocumentElement.SelectNodes ("Product");
        foreach(XmlNode book in bookList)
		{

			Debug.Log (book.InnerText);
			Debug.Log (book.Attributes["title"].Value);
			Debug.Log (book.Attributes["id"].Value);
			Debug.Log (book.Attributes["description"].Value);


            // Inner text becomes the upper-cased product name; any missing attribute makes
            // Attributes[...] return null and the .Value access throws.
            StoreData.instance.iapData[cnt].setProductName(book.InnerText);
            StoreData.instance.iapData[cnt].setProductTitle(book.Attributes["title"].Value);
            StoreData.instance.iapData[cnt].setProductID(book.Attributes["id"].Value);
            StoreData.instance.iapData[cnt].setProductDescription(book.Attributes["description"].Value);
            StoreData.instance.iapData[cnt].setAppleProductID(book.Attributes["appleProductID"].Value);
            StoreData.instance.iapData[cnt].setGoogleProductID(book.Attributes["googleProductID"].Value);
            StoreData.instance.iapData[cnt].setAmazonProductID(book.Attributes["amazonProductID"].Value);
            StoreData.instance.iapData[cnt].setPrice(book.Attributes["price"].Value);
          cnt++;
		}
	}
		
}
