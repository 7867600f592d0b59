// Plain stand-ins for the types of GoogleMobileAds.Api that src/GoogleMobileAds/Common's client
// interfaces name; nothing calls those interfaces, so the types carry no behaviour.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest { }
	public class AdSize { }
	public enum AdPosition { Top, Bottom }
	public class AdFailedToLoadEventArgs : EventArgs { }
	public class CustomNativeEventArgs : EventArgs { }
}
