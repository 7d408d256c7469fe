/*
 * Checks the coin shop level: its price labels drawn without background textures, and an unpaid
 * purchase that adds no coins. It then checks that a paid one adds 500 coins and shows them, and
 * that back loads the shop level.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CoinShopTests
{
	[Fact]
	public void PackBoughtWithUnpaidBillingChangesNothingAndAPaidOneAddsItsCoins()
	{
		Play.Load("shop-coin");
		Engine.Step();
		Assert.True(Play.Shows("$49.99"));
		Assert.All(GUI.drawn.Where(d => d.kind == "Label"), d => Assert.Null(d.texture));
		Play.Click("$0.99");
		Assert.Equal(Soomla.Store.JalvizoAssets.PRODUCT_ID_COIN_500, Soomla.Store.Billing.asked[Soomla.Store.Billing.asked.Count - 1]);
		Assert.Equal(0, PlayerPrefs.GetInt(KeyNames.SUM_COIN));

		Soomla.Store.Billing.paysForTests = true;
		Play.Click("$0.99");
		Assert.Equal(500, PlayerPrefs.GetInt(KeyNames.SUM_COIN));
		Engine.Step();
		Assert.True(Play.Shows("500"));

		Play.Click("back");
		Assert.Equal("shop", Application.loadedLevelName);
	}
}
