/*
 * ScriptableObject catalogue of products that is synced with the store, looked up by id, and
 * listed by type sorted by price.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameProducts
{
  [Serializable]
  public class ShopProducts : UnityEngine.ScriptableObject {
    [UnityEngine.SerializeField]
    private List<Product> products;

    /// <summary>
    /// Copies the title, description, currency symbol and price from the store entry with the same
    /// identifier. Products with no store entry are collected and removed after the loop, because
    /// removing inside the forward index loop would skip entries. Example: a catalogue of A, B, C
    /// and store products A, C leaves A and C with store text and removes B.
    /// </summary>
    public void CheckProducts(params InAppProduct[] inAppProducts) {
      var idToRemove = new List<string>();
      for (int idx = 0; idx < products.Count; ++idx) {
        var d = Array.Find(inAppProducts, obj => obj.productIdentifier == products[idx].ID);
        if (d != null) {
          products[idx].Title = d.title;
          products[idx].Description = d.description;
          products[idx].Currency = d.currencySymbol;
          products[idx].Price = d.price;
        } else {
          idToRemove.Add(products[idx].ID);
        }
      }
      for (int idx = 0; idx < idToRemove.Count; ++idx) {
        products.RemoveAll(elem => elem.ID == idToRemove[idx]);
      }
    }

    public bool ContainsProduct(string id) {
      return products.FindIndex(obj => obj.ID == id) != -1;
    }

    public Product this[string id] {
      // Returns the first product with that id, or null when none matches.
      get {return products.Find(obj => obj.ID == id);}
    }

    public Product[] GetProductsOf(ProductType type) {
      Product[] arr = products.FindAll(obj => obj.Type == type).ToArray();
      // Sorts ascending by price parsed with the invariant culture, so prices have to be filled in
      // and use a dot decimal; for example "1.99" sorts before "4.99".
      Array.Sort(arr, (a, b) => float.Parse(a.Price, System.Globalization.CultureInfo.InvariantCulture).CompareTo(float.Parse(b.Price, System.Globalization.CultureInfo.InvariantCulture)));
      return arr;
    }
  }
}
