/*
 * Serializable shop catalogue entry. The id, type, sprite, atlas, language key, bonus, euro price
 * and purchasing type are serialized and read-only. The title, description, price and currency are
 * not serialized; ShopProducts.CheckProducts fills them in at runtime from store data.
 */
using System;
using UnityEngine;

namespace GameProducts
{
  [Serializable]
  public class Product {
    [SerializeField]
    private string id;

    private string title;
    private string description;
    /// <summary>
    /// Kept as the store's text; ShopProducts.GetProductsOf parses it as an invariant-culture float
    /// when sorting.
    /// </summary>
    private string price;
    private string currency;

    [SerializeField]
    private ProductType type;

    [SerializeField]
    private string spriteName;

    [SerializeField]
    private string atlasName;

    [SerializeField]
    private string langKey;

    /// <summary>
    /// Amount of gold or money credited by PurchaseDispatcher when a transaction succeeds.
    /// </summary>
    [SerializeField]
    private int bonus;

    /// <summary>
    /// Used only for metrics events in PurchaseDispatcher.
    /// </summary>
    [SerializeField]
    private float euroPrice;

    [SerializeField]
    private PurchasingType purchasingType;


    public string ID {
      get { return id; }
    }

    public string Title {
      set { title = value; }
      get { return title; }
    }

    public string Description {
      set { description = value; }
      get { return description; }
    }

    public string Price {
      set { price = value; }
      get { return price; }
    }

    public string Currency {
      set { currency = value; }
      get { return currency; }
    }

    public string LangKey
    {
      get {return langKey;}
    }

    public ProductType Type {
      get { return type; }
    }

    public string SpriteName {
      get { return spriteName; }
    }

    public string AtlasName {
        get { return atlasName; }
    }

    public int Bonus {
      get { return bonus; }
    }

    public float EuroPrice
    {
      get { return euroPrice; }
    }

    public PurchasingType PurchasingType {
      get { return purchasingType; }
    }
  }
}
