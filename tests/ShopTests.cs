using Xunit;

/// <summary>Shop and store (billing stand-in: nothing is paid unless the test says so).</summary>
public class ShopTests : GameTest {
	[Fact]
	public void StoreAnswersShowTheirDialogsAndCoinPacksAddGold() {
		PlayRoom(1, 4);
		Do("click " + Cam + "main_ui/lock");
		Assert.True(Shown(Cam + "buy_lock/buy"));
		Assert.False(Shown(Cam + "buy_lock/not_ready"));
		// The store refuses the purchase.
		Do("click " + Cam + "buy_lock/buy");
		Assert.True(Shown(Cam + "cant_buy"));
		Assert.False(Shown(Cam + "buy_lock"));
		// The store has answered: the wait overlay goes, as after every other answer.
		Assert.False(Shown(Cam + "wait"));
		Do("click " + Cam + "cant_buy/close");
		Assert.False(Shown(Cam + "cant_buy"));
		// Restore with nothing bought.
		Do("click " + Cam + "main_ui/lock");
		Do("click " + Cam + "buy_lock/restore");
		Assert.True(Shown(Cam + "not_buy_yet"));
		Assert.False(Shown(Cam + "wait"));
		Assert.False(Shown(Cam + "buy_lock"));
		Do("click " + Cam + "not_buy_yet/close");
		// Restore of a lock bought elsewhere.
		Do("click " + Cam + "main_ui/lock");
		dml.IAP.instance.SetPurchased("feature.lock", true);
		Do("click " + Cam + "buy_lock/restore");
		Assert.True(Shown(Cam + "maid_thx"));
		Assert.False(Shown(Cam + "buy_lock"));
		Assert.Contains("restore_lock", log.ToString());
		Do("click " + Cam + "maid_thx/close");
		Assert.False(Shown(Cam + "maid_thx"));
		Assert.True(Shown(Cam + "main_ui"));
		// The store delivers the lock.
		Obj("IAP_listener").SendMessage("OnPurchased", "feature.lock");
		Assert.True(Shown(Cam + "maid_thx"));
		Assert.Contains("buy_lock / buy_lock", log.ToString());
		// A coin pack.
		Assert.Equal("(" + _.T(TextDB.TextType.SHOP_BONUS) + "10%)", Text(Cam + "shop_data/bonus"));
		Assert.Equal(_.T(TextDB.TextType.SHOP_MY_GOLD), Text(Cam + "shop_data/my_gold"));
		Assert.Equal("0", Text(Cam + "shop_data/my_coin/coin"));
		Obj("IAP_listener").SendMessage("OnPurchased", "gold_1000");
		Assert.Equal(1000, Utils.getGameData().gold);
		Assert.Equal("1000", Text(Cam + "shop_data/my_coin/coin"));
		Assert.True(Shown(Cam + "buy_success"));
		Obj("IAP_listener").SendMessage("OnPurchaseFailed", "gold_2500");
		Assert.True(Shown(Cam + "buy_fail"));
		Assert.Equal(1000, Utils.getGameData().gold);
		// The shop button of the maid's notice shows as the store is ready.
		Do("click " + Cam + "main_ui/maid");
		Utils.setGameData(-1, 0);
		Do("click " + Cam + "maid_help/all");
		Do("frames 1");
		Assert.True(Shown(Cam + "maid_notice/maid_talk/shop/shop"));
		Assert.False(Shown(Cam + "maid_notice/maid_talk/shop/not_ready"));
	}
}
