/*
 * Displays shop products as grid rows and reports which one the player clicks. SetProducts takes
 * the first product's price as the base price for its type, then adds one UIProduct row per
 * product through AddElem and fills it with SetInfo. Each row works out a sale percentage by
 * comparing its price with what its bonus would cost at the base rate. The base prices are static,
 * so every row shares them. A click centres the row, plays a sound, shows a connecting popup and
 * passes the product id to the callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIProduct : MonoBehaviour 
{
	/// <summary>
	/// Bonus amounts that the base price buys: 15 for gold and 100000 for coins. Dividing the base
	/// price by these gives a price per unit of bonus.
	/// </summary>
	private const float baseBonus = 15.0f;
	private const float baseBonusC = 100000f;

	private static float basePriceGold = 1.79f;
	private static float basePriceCoin = 1.79f;

    [SerializeField]
    private UILabel priceLabel;
    [SerializeField]
    private UILabel saleLabel;
    [SerializeField]
    private UISprite saleSprite;
    [SerializeField]
    private UILabel titleLabel;
    [SerializeField]
    private UISprite iconSprite;
    [SerializeField]
    private UILabel bonusLabel;
    [SerializeField]
    private UISprite buttonSprite;
	private Action<string> onClickCallback;
	private string prodID;
	[SerializeField]
	private UIViewChild centerOnMe;
	private float priceForBonus;

    void Start()
    {
        // The parent's UIViewChild replaces any value assigned in the inspector.
        centerOnMe = transform.parent.gameObject.GetComponent<UIViewChild>();
    }

    public static float BasePriceGold { set { basePriceGold = value; } }
    public static float BasePriceCoin { set { basePriceCoin = value; } }

	public void SetSaleActive(bool iOnOff, string value)
	{
        saleLabel.text = value;
        saleSprite.enabled = iOnOff;
        saleLabel.enabled = iOnOff;
	}

	public void SetInfo(GameProducts.ProductType iType, string id, string title, string price, string currency, string iTypeStr, int bonus, string spriteIconName, string atlasName, Color iColor, Action<string> iOnClickCallback)
	{
        // price is parsed with the invariant culture, so it must use a dot for decimals.
        float iprice = float.Parse(price, System.Globalization.CultureInfo.InvariantCulture);
		float currentBaseBonus = bonus;

		priceForBonus = iType == GameProducts.ProductType.Gold ? basePriceGold / baseBonus : basePriceCoin / baseBonusC;
		float valueForBonus = currentBaseBonus * priceForBonus;

		// Example for gold with base 1.79: bonus 75 is worth 75 × 1.79 / 15 = 8.95. At price 4.99
		// the ratio is 0.5575, so (1 − 0.5575) × 100 truncates to 44 and the label reads "-44%". A
		// result of zero hides the sale sprite and label.
		int percentage = (int)((1.0f - iprice / valueForBonus) * 100);
		this.SetSaleActive (percentage != 0, (-percentage).ToString() + "%");

        titleLabel.text = title;
        priceLabel.text = currency + ": " + price;
        bonusLabel.text = bonus.ToStringMKVal() + " " + iTypeStr;
        iconSprite.atlas = UIAtlasComponent.Instance.GetAtlas(atlasName);
        iconSprite.spriteName = spriteIconName;

        prodID = id;
        onClickCallback = iOnClickCallback;

        buttonSprite.color = iColor;
	}

	public void OnClickButton()
	{
		centerOnMe.CenterClipped(this.transform);
		GameFXManager.Instance.Play("moneyGet");
		// The popup uses the row's icon and is shown before the callback receives the product id.
		UIController.Menu.ShowPopup("PopupContent".GetHashCode(),
            new UIMenu.PopupMessageParam() {
                message = LanguageLabelManager.Instance().GetText("Connecting"),
                result = LanguageLabelManager.Instance().GetText("Back"),
                atlasName = iconSprite.atlas.replacement.name,
                spriteName = iconSprite.spriteName
            });
		onClickCallback(prodID);
	}
}

public class UIProducts : UIGridFiller
{
    [SerializeField]
    private UIViewChild centerOnChild;
	List<UIProduct> products = new List<UIProduct>();

	public void SetProducts(GameProducts.Product[] iProducts, Action<string> iOnClickCallback, string iTypeStr, Color iColorBonusLabel)
	{
		products.Clear();
        // iProducts must hold at least one product. The first one's price becomes the base price
        // for its type and is set here, before SetInfo reads it below.
        float price = float.Parse(iProducts[0].Price, System.Globalization.CultureInfo.InvariantCulture);
        if (iProducts[0].Type == GameProducts.ProductType.Gold)
            UIProduct.BasePriceGold = price;
        else
            UIProduct.BasePriceCoin = price;
        for (int i = 0; i < iProducts.Length; i++)
        {
            products.Add(this.AddElem().GetComponent<UIProduct>());
            products[i].SetInfo(iProducts[i].Type, iProducts[i].ID, LanguageLabelManager.Instance().GetText(iProducts[i].LangKey), iProducts[i].Price, iProducts[i].Currency, iTypeStr, iProducts[i].Bonus, iProducts[i].SpriteName, iProducts[i].AtlasName, iColorBonusLabel, iOnClickCallback);
        }
        // Centres on the grid's first child, then repositions the grid.
        centerOnChild.typeOfCenter = UIViewChild.CenterOn.Min;
        centerOnChild.CenterTo(transform.GetChild(0));
        Reposition();
	}

	public bool HaveProducts { get {return products.Count > 0;}}
}
