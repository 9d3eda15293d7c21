// Stand-in for Prime31's Etcetera plug-in for Android: only the "rate this app" prompt, which the
// device reports when the launches and hours set by the game have passed.
using System;
using UnityEngine;

public static class EtceteraAndroid
{
	public static void resetAskForReview()
	{
		PlayerPrefs.DeleteKey("etcetera_review_launches");
		PlayerPrefs.DeleteKey("etcetera_review_last");
		PlayerPrefs.DeleteKey("etcetera_review_done");
	}

	public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
	{
		if (PlayerPrefs.GetInt("etcetera_review_done", 0) == 1) return;
		int launches = PlayerPrefs.GetInt("etcetera_review_launches", 0) + 1;
		PlayerPrefs.SetInt("etcetera_review_launches", launches);
		double now = DateTime.UtcNow.Subtract(DateTime.UnixEpoch).TotalHours;
		if (!PlayerPrefs.HasKey("etcetera_review_last")) PlayerPrefs.SetString("etcetera_review_last", (now - hoursBetweenPrompts + hoursUntilFirstPrompt).ToString("R"));
		double last = double.Parse(PlayerPrefs.GetString("etcetera_review_last"));
		if (launches < launchesUntilPrompt || now - last < hoursBetweenPrompts) return;
		PlayerPrefs.SetString("etcetera_review_last", now.ToString("R"));
		DeviceEvents.Report("REVIEW PROMPT " + title + " " + message);
	}
}
