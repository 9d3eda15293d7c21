/*
 * Static helpers for resolution-independent UI and for time formatting. Most of them convert sizes
 * and positions authored against Blackboard.BaseScreenRes into the current Screen size. The result
 * is either normalized viewport coordinates, with y flipped so that 0 is the bottom, or pixels.
 * SetFontSizes loads the UI fonts into Blackboard and uses GetFontSize to store the largest point
 * size whose sample text fits each scaled box. The time formatters turn a count of seconds into
 * clock-style strings.
 */
using System;

using UnityEngine;

/* Global Utilities */
public static class Utils
{
    /// <summary>
    /// A shared style reused by UpdateTextPosition; only its font is changed between calls.
    /// </summary>
    private static GUIStyle m_guiStyle = new GUIStyle();

    public static void UpdateTextPosition(GUIText text, string newText)
    {
        m_guiStyle.font = text.font;

        Vector2 oldSize = m_guiStyle.CalcSize(new GUIContent(text.text));
        Vector2 newSize = m_guiStyle.CalcSize(new GUIContent(newText));

        // The label's right edge stays put: if the old text measures 100 px and the new one 120
        // px, the x offset moves 20 px to the left.
        float dif = newSize.x - oldSize.x;

        text.text = newText;
        Vector2 pos = text.pixelOffset;
        pos.x -= dif;

        text.pixelOffset = pos;
    }
	
    public static string GetTimeToString(float time)
    {
		int _minutes = 0;
		string _seconds;
		string _decisecs = string.Empty;
		
		// Negative times are clamped to zero.
		if(time <= 0)
			time = 0;
		
		// Calculamos los minutos
        if (time >= 60)
		{
			// The cast truncates before dividing, so 125.5 gives 2 minutes and leaves 5.5.
			_minutes = (int)time / 60;
			time -= _minutes * 60;
		}

        // Calculamos los segundos
		string[] _arraytime = time.ToString (System.Globalization.CultureInfo.InvariantCulture).Split ('.');
		_seconds = _arraytime[0];
		
		if (_seconds == "0")
			_seconds = "00";
		
		if (_seconds.Length == 1)
			_seconds = "0" + _seconds;
		
		if(_arraytime.Length > 1)
		{
			// Calculamos la parte decimal de los segundos
			_decisecs = _arraytime[1].Substring(0,1);
		}
		else
		{
			// A whole number prints without a '.', so the tenths default to 0.
			_decisecs = "0";
		}
		
		return _minutes + ":" + _seconds + ":" + _decisecs;
	}

    public static string GetTimeToStringSeconds(float time)
    {
		int _minutes = 0;
		
		if(time <= 0)
			time = 0;
		
		// Calculamos los minutos
        if (time >= 60)
		{
			_minutes = (int)time / 60;
			time -= _minutes * 60;
		}
		
        // Calculamos los segundos
		string _seconds;
		// Only the integer part is kept, so fractional seconds are dropped rather than rounded.
		string[] _arraytime = time.ToString (System.Globalization.CultureInfo.InvariantCulture).Split ('.');
		_seconds = _arraytime[0];
		
        int _hours = 0;

        // For 3725, minutes come to 62 with 5 seconds left, which becomes 1 hour and 2 minutes,
        // giving "1:2:05"; hours and minutes are not padded.
        if (_minutes >= 60)
        {
            _hours = _minutes / 60;
            _minutes -= _hours * 60;
        }

		if (_seconds == "0")
			_seconds = "00";
		
		if (_seconds.Length == 1)
			_seconds = "0" + _seconds;
		
		return _hours + ":" + _minutes + ":" + _seconds;
	}
    
    // Convierte las coordenadas x e y de la posicion basandose en la res. del juego para definir la posicion en pantalla
    public static Vector3 GetFixedPosition(float _x, float _y, float _z = 1)
    {
        // Divides by the base resolution to get values from 0 to 1 and flips y, so the base point
        // (0,0), the top-left corner, maps to (0,1).
        return new Vector3 (_x / Blackboard.BaseScreenRes.x, (1 - (_y / Blackboard.BaseScreenRes.y)), _z);
    }

	
	// Convierte el ancho y alto de un rect ajustandolos a la pantalla conociendo la resolucion desde la que se ha creado el juego
	public static Rect GetFixedSize(float _w, float _h)
	{
		// Width and height pass through unscaled, and y is set to minus the height.
		return new Rect(0,-_h,_w,_h); 
	}

    public static Vector2 AdaptImageBasedOnWidth(Rect bounds)
    {
        Vector2 vecResult = new Vector2 ();

        // Scales the width to the current screen and scales the height by the same factor to keep
        // the aspect ratio. For example, with a 200x100 box, a base width of 1000 and a screen
        // width of 500, the result is 100x50.
        vecResult.x = bounds.width / Blackboard.BaseScreenRes.x * Screen.width;
        float ratioX = vecResult.x / bounds.width;
        vecResult.y = bounds.height * ratioX;

        return vecResult;
    }

    public static Vector2 AdaptImageBasedOnHeight(Rect bounds)
    {
        Vector2 vecResult = new Vector2 ();

        vecResult.y = bounds.height / Blackboard.BaseScreenRes.y * Screen.height;
        float ratioY = vecResult.y / bounds.height;
        vecResult.x = bounds.width * ratioY;

        return vecResult;
    }

    public static Vector2 GetPositionInRatio(Vector2 pos)
	{
        Vector2 vecResult = new Vector2();

        // Each axis is scaled on its own, so proportions stretch when the screen's aspect differs
        // from the base.
        vecResult.x = pos.x / Blackboard.BaseScreenRes.x * Screen.width;
        vecResult.y = pos.y / Blackboard.BaseScreenRes.y * Screen.height;

        return vecResult;
    }

    public static float GetScreenRatio()
    {
        // Height over width, rounded to one decimal: 1080/1920 = 0.5625 becomes 5.625, then 6,
        // then 0.6.
        float ratio = Screen.height / (float)Screen.width;
        ratio *= 10f;
        ratio = Mathf.Round(ratio);
        ratio /= 10f;
        return ratio;
    }

    public static Vector3 GetPositionForBanner(Vector2 position, Texture txt)
    {
        Vector2 vecPos = new Vector2();
        // Anchors at the point half a texture width to the right of position and one texture
        // height below it, in top-down base coordinates, then normalizes as GetFixedPosition does,
        // with z set to 0.
        vecPos.x = position.x + (txt.width * 0.5f);
		vecPos.y = position.y + txt.height;

        return new Vector3 (vecPos.x / Blackboard.BaseScreenRes.x, (1 - (vecPos.y / Blackboard.BaseScreenRes.y)), 0);
    }

    public static Rect GetScaleForBanner(Vector2 position, Vector2 size, GUITexture image)
    {
        Vector2 vecPos = new Vector2();
        // Converts the target box from base pixels into screen pixels.
        vecPos.x = size.x / Blackboard.BaseScreenRes.x * Screen.width;
        vecPos.y = size.y / Blackboard.BaseScreenRes.y * Screen.height;

        // Measures how far the texture's width and height each differ, relative to the box. Only
        // the axis that differs more sets the uniform scale, and that axis is fitted exactly. For
        // example, a 100x50 texture in a 200x120 box gives diffX 0.5 and diffY about 0.58, so the
        // ratio is 120/50 = 2.4 and the image comes out 240x120.
        float diffX = Mathf.Abs(1 - (image.texture.width / vecPos.x));
        float diffY = Mathf.Abs(1 - (image.texture.height  / vecPos.y));

        float ratio;

        if (diffX > diffY)
            ratio = vecPos.x / image.texture.width;
        else
            ratio = vecPos.y / image.texture.height;

        Vector2 imageScale = new Vector2();
        imageScale.x = image.texture.width * ratio;
        imageScale.y = image.texture.height * ratio;

        Vector2 imagePosition = new Vector2();
        imagePosition.x = position.x / Blackboard.BaseScreenRes.x * Screen.width;
        // Combined with the subtraction below, y ends up at Screen.height minus the scaled
        // position minus the box height. In bottom-up pixels this is the box's lower edge, so the
        // image rises from the bottom of the box.
        imagePosition.y = Screen.height - (position.y / Blackboard.BaseScreenRes.y* Screen.height + imageScale.y);
        // Centres the scaled image horizontally within the box.
        imagePosition.x += ((vecPos.x - imageScale.x) / 2);
        imagePosition.y -= (vecPos.y - imageScale.y);

        Rect rectRes = new Rect(imagePosition.x, imagePosition.y, imageScale.x, imageScale.y);
        return rectRes;
    }

    public static void SetFontSizes()
    {
        string testTxt = "jy/_";

        // Each pair is a target text box, width and height, in base-resolution pixels, scaled to
        // the screen before the font sizes are fitted.
        Vector2 smallFont = new Vector2(38, 28);
        smallFont.x = smallFont.x / Blackboard.BaseScreenRes.x * Screen.width;
        smallFont.y = smallFont.y / Blackboard.BaseScreenRes.y * Screen.height;

        Vector2 medFont = new Vector2(48, 32);
        medFont.x = medFont.x / Blackboard.BaseScreenRes.x * Screen.width;
        medFont.y = medFont.y / Blackboard.BaseScreenRes.y * Screen.height;

        Vector2 bigFont = new Vector2(57, 36);
        bigFont.x = bigFont.x / Blackboard.BaseScreenRes.x * Screen.width;
        bigFont.y = bigFont.y / Blackboard.BaseScreenRes.y * Screen.height;

        Vector2 ingameFont = new Vector2(85, 45);
        ingameFont.x = ingameFont.x / Blackboard.BaseScreenRes.x * Screen.width;
        ingameFont.y = ingameFont.y / Blackboard.BaseScreenRes.y * Screen.height;

        Vector2 hugeFont = new Vector2(100, 53);
        hugeFont.x = hugeFont.x / Blackboard.BaseScreenRes.x * Screen.width;
        hugeFont.y = hugeFont.y / Blackboard.BaseScreenRes.y * Screen.height;

        Vector2 hugeFont2 = new Vector2(142, 75);
        hugeFont2.x = hugeFont2.x / Blackboard.BaseScreenRes.x * Screen.width;
        hugeFont2.y = hugeFont2.y / Blackboard.BaseScreenRes.y * Screen.height;

        // The fonts must be loaded before sizing, because GetFontSize measures with them.
        Blackboard.m_apexNewMedium = (Font)Resources.Load("UI/Fonts/ApexNewMedium");
        Blackboard.m_apexNewBold = (Font)Resources.Load("UI/Fonts/ApexNewBold");
        Blackboard.m_tonduInGame= (Font)Resources.Load("UI/Fonts/TonduIngame");

        Blackboard.smallFontSize = GetFontSize(smallFont, Blackboard.m_apexNewMedium, testTxt);
        Blackboard.medFontSize = GetFontSize(medFont, Blackboard.m_apexNewMedium, testTxt);
        Blackboard.bigFontSize = GetFontSize(bigFont, Blackboard.m_apexNewBold, testTxt);
        Blackboard.ingameFontSize = GetFontSize(ingameFont, Blackboard.m_tonduInGame, testTxt);
        Blackboard.hugeFontSize = GetFontSize(hugeFont, Blackboard.m_apexNewBold, testTxt);
        Blackboard.hugeFontSize2 = GetFontSize(hugeFont2, Blackboard.m_apexNewBold, testTxt);
    }

    private static int GetFontSize(Vector2 maxSize, Font font, string testText)
    {
        bool finishCalculate = false;
        Vector2 validTxtSizeRef;

        GUIStyle fontStyle = new GUIStyle();

        GUIContent textContent = new GUIContent(testText);
        Vector2 currTxtSize = Vector2.zero;

        fontStyle.font = font;
        // The search starts at size 6; the first CalcSize result is thrown away.
        fontStyle.fontSize = 6;
        fontStyle.CalcSize(textContent);

        while (!finishCalculate)
        {
            // Holds the measurement from the previous size, which is zero on the first pass, so
            // that pass always counts as fitting.
            validTxtSizeRef = currTxtSize;

            currTxtSize = fontStyle.CalcSize(textContent);

            if (currTxtSize.x > maxSize.x || currTxtSize.y > maxSize.y)
            {
                if (validTxtSizeRef.x <= maxSize.x && validTxtSizeRef.y <= maxSize.y)
                {
                    // The first size that overflows returns one less, which is the largest size
                    // that fits. If size 6 already overflows, the result is 5.
                    return fontStyle.fontSize - 1;
                }
            }

            fontStyle.fontSize++;

            // The loop ends after size 100 has been measured, so the method returns 100 when even
            // that size fits.
            if (fontStyle.fontSize > 100)
                finishCalculate = true;
        }

        return 100;
    }

     // Función que comprueba la conexion con el internet.
    // Devuelve true si hay conexion y falso si no la hay
    private static bool IsConnectedToInternet()
    {
        // Reports connected whenever Unity's reachability is anything other than NotReachable,
        // whether carrier data or local network.
        if (Application.internetReachability == NetworkReachability.NotReachable) {
            return false;
        } else {
            return true;
        }
    }
}
