// Stand-ins for the ad services (the in-house rAds module and the ad network behind it): no ad is
// fetched; the device reports what a person would see (a banner shown or hidden, an interstitial).
using UnityEngine;

public interface IAdManager
{
	void EnableAds();
	void DisableAds();
}

public class AdManager : IAdManager
{
	public bool enabled;
	public void EnableAds() { enabled = true; }
	public void DisableAds() { enabled = false; }
}

public class Banner
{
	public static readonly Banner instance = new Banner();
	public bool visible;
	public void Refresh() { if (!visible) DeviceEvents.Report("AD banner shown"); visible = true; }
	public void Hide() { if (visible) DeviceEvents.Report("AD banner hidden"); visible = false; }
}

public class Interstitial
{
	public static readonly Interstitial instance = new Interstitial();
	public bool loaded, visible;
	public void Show() { visible = true; DeviceEvents.Report("AD interstitial shown"); }
	public void Hide() { visible = false; }
}

public class AdServicesManager
{
	public static readonly AdServicesManager Instance = new AdServicesManager();
	// show false only prepares the next interstitial.
	public void ShowInterstitial(bool show)
	{
		Interstitial.instance.loaded = true;
		if (show) Interstitial.instance.Show();
	}
}
