/*
 * Builds share links for the Facebook feed dialog and the Twitter share page from localized texts,
 * and opens them with Application.OpenURL. The two public methods build the score message; the
 * private ones assemble and open the URL.
 */
using UnityEngine;

using System;

public static class SocialNetworkTools
{
	private const string FACEBOOK_APP_ID = "YOUR_FACEBOOK_APP_ID";
	private const string URL_SITIO_FACEBOOK = "http://www.facebook.com";
	private const string URL_LINK_IMAGE = "https://www.facebook.com/examplegamepage";
	private const string URL_LOGO_BASKETDUDES = "http://cdn.example/miscelanea/images/facebook_icon.png";

	public static void FacebookPublishScore (int score, string playerName) {
		string text = LocalizationManager.GetTextById(140);
		
		// "s" is appended for every score except exactly 1, so a score of 0 also gets the plural.
		if(score != 1){
			text += "s";
		}
		
		PublicarEnFacebook (LocalizationManager.GetTextById(138),
				             LocalizationManager.GetTextById(134) + " " + score + " " + text + " " + LocalizationManager.GetTextById(135) + " " + playerName + "! " + LocalizationManager.GetTextById(136),
				            URL_LOGO_BASKETDUDES);
	}
	
	public static void TwitterPublishScore (int score, string playerName) {
		string text = LocalizationManager.GetTextById(140);
		
		if(score != 1){
			text += "s";
		}
		
		PublicarEnTwitter(LocalizationManager.GetTextById(134) + " " + score + " " + text + " " + LocalizationManager.GetTextById(139), "#ExampleLeague");
	}

	private static void PublicarEnFacebook(string _titulo, string _texto, string _urlImagen = URL_LOGO_BASKETDUDES)
	{
		// The title, text and app name are escaped. The picture, redirect and link values are
		// appended as they are.
		string url = "https://www.facebook.com/dialog/feed?app_id=" + FACEBOOK_APP_ID;
		url += "&picture=" + _urlImagen;
		url += "&name=" + Uri.EscapeDataString("BasketDudes 3P ShotDuel");
		url += "&caption=" + Uri.EscapeDataString(_titulo);
		url += "&description=" + Uri.EscapeDataString(_texto);
		url += "&redirect_uri=" + URL_SITIO_FACEBOOK;
		url += "&link=" + URL_LINK_IMAGE;

		Debug.Log("URL: "+ url); 
		Application.OpenURL(url);
	}

	private static void PublicarEnTwitter(string _texto, string _hashtags = "")
	{
		string url = "https://twitter.com/share";
		// Twitter text - Max 120 characters
		url += "?text=" + Uri.EscapeDataString(_texto);
		// Extra: Hashtags
		if (_hashtags != string.Empty)
		{
			url += "&hashtags=" + Uri.EscapeDataString(_hashtags);
		}
		Debug.Log("URL: "+ url);

		Application.OpenURL(url);
	}
}
