// The levels menu's service buttons (MenuServices.Build, called by the Scene__LevelsMenu setup):
// watch an ad for bunnies (WatchAdHandler opens the reward popup on its watch-ad part), restore
// purchases (RestoreForiOS), the house ad (AdClickButton opens its store link), and share a
// screenshot (NativeShareManager, its share text hidden once the share is handed over), and
// TestGUI's notification button. The bank,
// the coins and the remove-ads offer are LevelsMenuContent's and SettingsPanel's.
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
	public static class MenuServices
	{
		public const string HouseAdLink = "market://details?id=com.standin.othergame";
		public const string ShareMessage = "Help the bunnies escape the Ring Master!";

		public static void Build(GameObject canvas)
		{
			GameObject bar = GameHost.Build.Obj("Panel_Services", canvas);
			GameManager gm = Object.FindObjectOfType<GameManager>();

			Button watchAd = GameHost.Build.Button("btn_WatchAdForBunnies", bar);
			WatchAdHandler handler = GameHost.Build.Add<WatchAdHandler>(watchAd.gameObject);
			handler.popupForReward = gm.lifeManager.RefillPanel.gameObject;
			handler.BunniesToAddAfterAdWatch = 5;
			watchAd.onClick.AddListener(handler.Watch_Ad);

			RestoreForiOS restore = GameHost.Build.Add<RestoreForiOS>(GameHost.Build.Obj("Restore", bar));
			GameHost.Build.Button("btn_RestorePurchases", restore.gameObject, restore.OnRestore);

			Button houseAd = GameHost.Build.Button("btn_HouseAd", bar);
			AdClickButton adClick = GameHost.Build.Add<AdClickButton>(houseAd.gameObject);
			adClick.adSprite = GameHost.Build.Add<Image>(houseAd.gameObject);
			adClick.ads = new AdData[] { new AdData { nameForAd = "Other game", spriteForAd = new Sprite(), AndroidLink = HouseAdLink, iOSLink = HouseAdLink } };
			houseAd.onClick.AddListener(adClick.OnClicked);

			Button share = GameHost.Build.Button("btn_Share", bar);
			NativeShareManager shareManager = GameHost.Build.Add<NativeShareManager>(share.gameObject);
			shareManager.ShareMessage = ShareMessage;
			shareManager.subject = "Bunny hat game";
			shareManager.shareTextParent = GameHost.Build.Obj("ShareText", canvas);
			GameHost.Build.Text("txtShare", shareManager.shareTextParent, ShareMessage);
			share.onClick.AddListener(shareManager.Share);

			// The developers' test button for a notification (drawn by OnGUI).
			GameHost.Build.Add<TestGUI>(GameHost.Build.Obj("TestGUI", bar));
		}
	}
}
