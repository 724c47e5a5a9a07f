using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace ZalreLia.PricingTool
{
    /// <summary> The pricing tool's items, from its item data (a JSON object: item id to the item's prices) </summary>
    public class ItemCollection
    {
        readonly Dictionary<string, Item> items = new Dictionary<string, Item>();

        public ItemCollection(Dictionary<string, object> data)
        {
            foreach (KeyValuePair<string, object> pair in data)
                items[pair.Key] = JObject.FromObject(pair.Value).ToObject<Item>();
        }

        public int Count
        {
            get { return items.Count; }
        }

        public Item GetItem(string itemId)
        {
            Item item;
            items.TryGetValue(itemId, out item);
            return item;
        }
    }

    public class Item
    {
        public int Price1;
        public int Price2;
        public int Extra_1;
    }
}
