using UnityEngine;
using Ads;

/// <summary>
/// State shared by the screens and the game scene during one program run.
/// </summary>
public static class GameState {

	public enum ResolutionType { small, medium, large, xlarge };

	public static float playerScore;
	public static bool firstFragileStone;
	public static bool firstMovingStone;

	public static BannerView bannerView;

	private static int gameHeight;

	/// <summary>
	/// Starts a run: height 0, the boosters without an unlock condition unlocked, the banner shown.
	/// </summary>
	public static void init() {
		gameHeight = 0;
		PlayerPrefs.SetInt(KeyNames.STATUS_POWER_TIMER, 1);
		PlayerPrefs.SetInt(KeyNames.STATUS_POWER_DOUBLESCORE, 1);
		GetBanner().Show();
	}

	public static void HideAdsHere() {
		GetBanner().Hide();
	}

	private static BannerView GetBanner() {
		if (bannerView == null) {
#if UNITY_IPHONE
			bannerView = new BannerView(GameSetting.IOS_BANNER_ADUNITID);
#else
			bannerView = new BannerView(GameSetting.ANDROID_BANNER_ADUNITID);
#endif
		}
		return bannerView;
	}

	public static void SetGameHeight(int height) {
		gameHeight = height;
	}

	public static int GetGameHeight() {
		return gameHeight;
	}

	/// <summary>
	/// Sorts the screen by its width: up to 480, 720, 1080 pixels, or more.
	/// </summary>
	public static ResolutionType GetResolutionType() {
		if (Screen.width <= 480) {
			return ResolutionType.small;
		} else if (Screen.width <= 720) {
			return ResolutionType.medium;
		} else if (Screen.width <= 1080) {
			return ResolutionType.large;
		}
		return ResolutionType.xlarge;
	}

	/// <summary>
	/// Grows the design-pixel sizes to the screen's band.
	/// </summary>
	public static float getScaleFactor(ResolutionType type) {
		switch (type) {
			case ResolutionType.medium: return 1.5f;
			case ResolutionType.large: return 2f;
			case ResolutionType.xlarge: return 3f;
		}
		return 1f;
	}

	/// <summary>
	/// Shrinks a texture made for the largest band down to this band, e.g. 128 pixels with 2 become 64.
	/// </summary>
	public static float getScaleDownFactor(ResolutionType type) {
		return getScaleFactor(ResolutionType.xlarge) / getScaleFactor(type);
	}

	public static string[] SplitString(string s, char c) {
		return s.Split(c);
	}

	public static int StringToInt(string s) {
		int result;
		return int.TryParse(s, out result) ? result : 0;
	}
}
