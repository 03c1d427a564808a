// Stand-in for the ad networks (native ads, smart banner, StartApp and AdMob): no ad is fetched.
// Each Show puts its slot on screen and each Remove takes it off, in OnScreen.
using System.Collections.Generic;

public static class AdsScript {
	public static readonly SortedSet<string> OnScreen = new SortedSet<string>();

	public static void ShowTopRightNativeAd () { OnScreen.Add("TopRightNativeAd"); }
	public static void RemoveTopRightNativeAd () { OnScreen.Remove("TopRightNativeAd"); }
	public static void ShowBottomRightNativeAd () { OnScreen.Add("BottomRightNativeAd"); }
	public static void RemoveBottomRightNativeAd () { OnScreen.Remove("BottomRightNativeAd"); }
	public static void ShowTopLeftNativeAd () { OnScreen.Add("TopLeftNativeAd"); }
	public static void RemoveTopLeftNativeAd () { OnScreen.Remove("TopLeftNativeAd"); }
	public static void ShowBottomLeftNativeAd () { OnScreen.Add("BottomLeftNativeAd"); }
	public static void RemoveBottomLeftNativeAd () { OnScreen.Remove("BottomLeftNativeAd"); }
	public static void ShowCenterNativeAd () { OnScreen.Add("CenterNativeAd"); }
	public static void RemoveCenterNativeAd () { OnScreen.Remove("CenterNativeAd"); }
	public static void ShowSmartBanner () { OnScreen.Add("SmartBanner"); }
	public static void RemoveSmartBanner () { OnScreen.Remove("SmartBanner"); }
	public static void ShowStartApp () { OnScreen.Add("StartApp"); }
	public static void ShowAdmob () { OnScreen.Add("Admob"); }
}
