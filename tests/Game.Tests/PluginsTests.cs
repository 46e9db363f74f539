using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The plug-in stand-ins answer on a later frame of the engine host, as the device plug-ins do.
public class PluginsTests : IClassFixture<PluginsTests.Shop>
{
	// The shop is one per process and loads its products once: the first call does it for every test here.
	public class Shop
	{
		/// <summary>
		/// Stays null until the shop's callback answers, and the constructor's wait ends on it.
		/// </summary>
		public InAppShop.ProductsResult? Result;

		public Shop()
		{
			GoogleIAB.MarkBoughtForTest("gold6");
			// The ids are passed in mixed case, and the first test looks coin1 up in lower case.
			InAppShop.Instance.InitShopProducts(new[] { "COIN1", "coin3", "gold6" }, r => Result = r);
			Host.RunUntil(() => Result != null, 10);
		}
	}

	readonly Shop shop;

	public PluginsTests(Shop shop)
	{
		this.shop = shop;
	}

	[Fact]
	public void ShopSeesNothingPurchasedButWhatATestBought()
	{
		Assert.Equal(InAppShop.ProductsResult.PRODUCTS_AVAILABLES, shop.Result);
		Assert.True(InAppShop.Instance.CanMakePayments());
		Assert.True(InAppShop.Instance.GetProducts().ContainsKey("coin1"));
		Assert.Equal(new[] { "gold6" }, new List<string>(InAppShop.Instance.GetPurchasedProducts().Keys));
	}

	[Fact]
	public void BoughtProductIsSavedAsATransactionAndReadBack()
	{
		// Clears the transactions saved under the same key character, so the single one read back
		// below is this purchase.
		InAppTransaction.RemoveAllTransaction('\0');
		GoogleIAB.MarkBoughtForTest("coin3");
		InAppProduct bought = null;

		// The wait below ends on the callback's product, not on its flag.
		InAppShopController.Instance.PurchaseProduct("coin3", (f, product, error) => bought = product);
		Host.RunUntil(() => bought != null, 10);

		var saved = new List<InAppTransaction>();
		InAppTransaction.LoadTransactions(ref saved, '\0');
		Assert.Equal("coin3", bought.productIdentifier);
		Assert.Equal("coin3", Assert.Single(saved).productIdentifier);
	}

	[Fact]
	public void AchievementConnectorSeesTheLicenceCheckFail()
	{
		var statuses = new List<AchievementConnector.ConnectorStatus>();

		AchievementConnector.Instance.ConnectToService((status, info) => statuses.Add(status));
		Host.RunUntil(() => statuses.Count > 0, 10);

		Assert.Equal(new[] { AchievementConnector.ConnectorStatus.LicenseCheckFailed }, statuses);
		Assert.False(AchievementConnector.Instance.IsConnected);
		Assert.Empty(AchievementConnector.Instance.GetAllAchievements());
	}

	[Fact]
	public void AdsAreRequestedButNoneIsShown()
	{
		Host.Reset();	// no InMobi of another test is left: this one must be the first
		InMobi ads = new GameObject("InMobi").AddComponent<InMobi>();
		var feedback = new List<InMobi.AdvertisementFeedback>();
		bool? ready = null;

		ads.Init("app", (f, error) => feedback.Add(f));
		ads.CreateBanner(InMobiAdPosition.Top, InMobiAdSize.Banner_320x50);
		ads.LoadInterstitial(r => ready = r);
		// Two answers are due, the banner's and the interstitial's, and the loaded flag is read
		// after both.
		Host.RunUntil(() => feedback.Count >= 2, 10);

		Assert.False(ready);
		Assert.Equal(new[] { InMobi.AdvertisementFeedback.BannerRequestFailedEvent, InMobi.AdvertisementFeedback.InterstitialFailedEvent }, feedback);
		Assert.NotEqual(InMobi.InterstitialState.Ready, ads.GetInterstitialState());
	}
}
