/*
 * Builds screen UI out of GUITexture and GUIText child objects, wraps text to fit a box, picks
 * fonts from Blackboard, maps a back key to a screen change, and shows a modal pop-up. addText
 * saves the box size in m_textBounds and the space-split words in m_splittedText, then calls
 * GetProperFont or GetFixedFont, and both of those call GetFormattedText, which reads that shared
 * state. So the split and the bounds must be set before any wrapping, and each addText call
 * overwrites them. ShowPopUp builds a layer with two texts and an OK button whose callback runs
 * ClosePopUp, and m_errorDisplayed blocks a second pop-up while the first is open.
 */
using UnityEngine;

public class BaseScreen : MonoBehaviour
{
	/// <summary>
	/// Component name passed to RootControl.changeScreen when the back key is released; an empty
	/// string turns the back key off.
	/// </summary>
	protected string m_backButtonScreen = string.Empty;
	
	/// <summary>
	/// True while a pop-up is open; ShowPopUp returns at once while it is set.
	/// </summary>
	protected bool 		m_errorDisplayed;
	
	/// <summary>
	/// Wrap box: x and y are copied from the rect, while width and height are in screen pixels
	/// because GetFormattedText compares them with GUIStyle.CalcSize results.
	/// </summary>
	private Rect 		m_textBounds;
	/// <summary>
	/// Words of the text currently being wrapped, shared by GetFormattedText and overwritten by
	/// addText and GetFormattedTextExtern.
	/// </summary>
	private string[]	m_splittedText;
	
	protected GameObject 	m_errorLayer;
	protected GameObject 	m_errorButtonLayer;
	protected GameObject 	m_okButton;
	protected GUIText		m_errorMessage;
	protected GUIText		m_errorMessageTop;

	/// <summary>
	/// Creates a GUITexture child whose scale is the texture's pixel size over
	/// Blackboard.BaseScreenRes, divided by the parent's local scale so the on-screen size stays
	/// the same under a scaled parent.
	/// </summary>
	protected GameObject addElement( string _name, string _texture, Vector3 _position, Anchor _anchor = Anchor.center, Transform _parent = null, bool _scale = false )
	{
		float ydif = 1;
		// Unless _scale is true, the height is stretched by the screen aspect over 0.6666667; for
		// example a 960x640 screen gives 1.5 / 0.6666667 = 2.25, while _scale true keeps ydif at
		// 1.
		if(!_scale) ydif = (Screen.width/(float)Screen.height)/0.6666667f;
		GameObject go = new GameObject(_name);
		
		// The parent has to be set before scaling, because the scale reads
		// go.transform.parent.localScale.
		if(_parent == null){
			go.transform.parent = this.gameObject.transform;
		}else{
			go.transform.parent = _parent;
		}
		
		GUITexture texture = go.AddComponent<GUITexture>();
		texture.texture = TextureLibrary.GetTexture(_texture);
		// With left or rigth anchors, _position marks an edge: x moves by half the texture width
		// in base-resolution units so the texture's centre ends up there.
		if(_anchor == Anchor.left){
			_position.x += texture.texture.width/Blackboard.BaseScreenRes.x * 0.5f;
		}
		if(_anchor == Anchor.rigth){
			_position.x -= texture.texture.width/Blackboard.BaseScreenRes.x * 0.5f;
		}
		
		go.transform.localPosition = _position; 
		go.transform.localScale = new Vector3((texture.texture.width / Blackboard.BaseScreenRes.x) / go.transform.parent.localScale.x,(texture.texture.height / Blackboard.BaseScreenRes.y) / go.transform.parent.localScale.y * ydif,1);
		
		return go;
	}

	/// <summary>
	/// Creates a GUIText at (_rect.x, _rect.y) and wraps it to _rect.width and _rect.height, both
	/// given as fractions of the screen; then the font is either fitted automatically or fixed by
	/// _size.
	/// </summary>
	protected GameObject addText( string _name, string _text, Rect _rect, TextAlignment _align, bool _useShadow = false, Color? _color = null, TextElement.FontSize _size = TextElement.FontSize.Auto, Transform _parent = null )
	{
		GameObject go = new GameObject(_name);
		
		if(_parent == null){
			go.transform.parent = this.gameObject.transform;
		}else{
			go.transform.parent = _parent;
		}
		
		GUIText text = go.AddComponent<GUIText>();
		text.text = _text;
		text.alignment = _align;
		// Upper anchors make the wrapped lines grow downward from the given position.
		if(_align == TextAlignment.Left) text.anchor = TextAnchor.UpperLeft;
		if(_align == TextAlignment.Center) text.anchor = TextAnchor.UpperCenter;
		if(_align == TextAlignment.Right) text.anchor = TextAnchor.UpperRight;
		
		m_textBounds = new Rect();
		m_textBounds.x = _rect.x;
		m_textBounds.y = _rect.y;
		m_textBounds.width = _rect.width * Screen.width;
		m_textBounds.height = _rect.height * Screen.height;
		
		go.transform.localPosition = new Vector3(_rect.x, _rect.y, 1.0f);
		
		// Splits on single spaces only, so two spaces in a row produce an empty word.
		m_splittedText = _text.Split(new char[]{' '});
		
		if(_size == TextElement.FontSize.Auto){
			GetProperFont(text);
		}else{
			GetFixedFont( text, _size );
		}
		
		
		// The shadow copies font and size after they have been chosen above, and sits as a child
		// 0.003 right and down so it moves along with the text.
		if(_useShadow == true){
			GameObject goS = new GameObject("shadow");
			GUIText textS = goS.AddComponent<GUIText>();
			textS.text = _text;
			textS.font = text.font;
			textS.fontSize = text.fontSize;
			textS.alignment = text.alignment;
			textS.anchor = text.anchor;
			
			goS.transform.parent = go.transform;
			goS.transform.localPosition = new Vector3(0.003f, -0.003f, 0.99f); 
			
			textS.material.color = Color.black;
		}
		
		if(_color != null){
			text.material.color = _color.Value;
		}
		
		return go;		
	}
	
	/// <summary>
	/// Sets the text's z and puts its "shadow" child 0.1 lower; it needs a child with that name,
	/// which addText only creates when _useShadow is true.
	/// </summary>
	protected GameObject chageZText(GameObject _go, float _z){
		
		Vector3 v = _go.transform.localPosition;
		v.z = _z;
		_go.transform.localPosition = v;
					
		Transform t = _go.transform.FindChild("shadow");
		v = t.localPosition;
		v.z = _z-0.1f;
		t.localPosition = v;
		
		return _go;
	}
	
	/// <summary>
	/// Tries bold at bigFontSize, then medium at medFontSize, then medium at smallFontSize,
	/// wrapping and measuring the text each time. It drops to the next step when the wrapped block
	/// is wider or taller than 95% of m_textBounds. The smallest step is kept without a further
	/// check, and the chosen font and size are written to _text.
	/// </summary>
	public Font GetProperFont (GUIText _text)
	{
		GUIStyle style;
		style = new GUIStyle();
		
		// LA MEDIDA DEL FONT ES EN PIXELES
		Font font = Blackboard.m_apexNewBold;
		style.font = font;
		style.fontSize = Blackboard.bigFontSize;
		
		Vector2 fontBoundaries;
		string formattedText;
		GUIContent guiContent = new GUIContent(_text.text);
		
		formattedText = GetFormattedText(style, _text);
		_text.text = formattedText;
		fontBoundaries = style.CalcSize(new GUIContent(formattedText));
		
		if (fontBoundaries.x > m_textBounds.width*.95f || fontBoundaries.y > m_textBounds.height*.95f)
		{			
			font = Blackboard.m_apexNewMedium;
			style.font = font;
			style.fontSize = Blackboard.medFontSize;
			
			formattedText = GetFormattedText(style, _text);
			_text.text = formattedText;
			fontBoundaries = style.CalcSize(new GUIContent(formattedText));
		
			if (fontBoundaries.x > m_textBounds.width*.95f || fontBoundaries.y > m_textBounds.height*.95f)
			{
				
				// Only the size changes here, so the small step keeps the medium font set in the
				// step before.
				style.fontSize = Blackboard.smallFontSize;
				fontBoundaries = style.CalcSize(guiContent);
				
				formattedText = GetFormattedText(style, _text);
				_text.text = formattedText;
				fontBoundaries = style.CalcSize(new GUIContent(formattedText));
			}
		}

			
		_text.font = style.font;
		_text.fontSize = style.fontSize;
		
		return font;
	}
	
	/// <summary>
	/// Maps _size to a font and pixel size and wraps once, without checking height; any value not
	/// listed, such as Auto, falls back to the medium font at bigFontSize.
	/// </summary>
	public Font GetFixedFont (GUIText _text, TextElement.FontSize _size)
	{
		string noUsedString;
		Font font;
		bool recalculateRTL = false;
		
		GUIStyle style;
		style = new GUIStyle();
		
		// LA MEDIDA DEL FONT ES EN PIXELES
		int size;
		if( _size == TextElement.FontSize.Big)
		{
			font = Blackboard.m_apexNewBold;
			size = Blackboard.bigFontSize;
		}
		else if( _size == TextElement.FontSize.Medium)
		{
			font = Blackboard.m_apexNewMedium;
			size = Blackboard.medFontSize;
		}
		else if( _size == TextElement.FontSize.Small)
		{
			font = Blackboard.m_apexNewMedium;
			size = Blackboard.smallFontSize;
		}
		else if( _size == TextElement.FontSize.Huge)
		{
			font = Blackboard.m_apexNewBold;
			size = Blackboard.hugeFontSize;
		}
		else if( _size == TextElement.FontSize.Huge2)
		{
			font = Blackboard.m_apexNewBold;
			size = Blackboard.hugeFontSize2;
		}
		else
		{
			font = Blackboard.m_apexNewMedium;
			size = Blackboard.bigFontSize;
		}
		_text.font = font;
		_text.fontSize = size;
		style.font = font;
		style.fontSize = size;
		
		_text.text = GetFormattedText(style, _text);
		
		return font;
	}
	
	//Wrap by width
	public string GetFormattedText(GUIStyle guiStyle, GUIText _guiText)
	{
		string auxString = string.Empty;
		string singleBreak = "~";
		int i;
		
		string nextLine = string.Empty;
		string word = string.Empty;
		
		for (i=0; i<m_splittedText.Length; i++)
		{
			word = m_splittedText[i];
			// A word that is exactly "~" adds a newline to the output straight away.
			if( word == singleBreak )
			{
				auxString += "\n";
				continue;
			}
			
			_guiText.text = nextLine+word;
			float length = guiStyle.CalcSize(new GUIContent(_guiText.text)).x;
			if (guiStyle.CalcSize(new GUIContent(_guiText.text)).x < m_textBounds.width)
			{			
	            if(nextLine!=string.Empty) nextLine+=" ";
	            nextLine += word;
			}
			else
			{
				auxString+=nextLine+"\n";
				nextLine=word;
			}
		}
		
		auxString += nextLine;
		// An output made of one newline and nothing else is replaced by the last word read.
		if(auxString == "\n") auxString = word;
		
		return auxString;
	}
	//Wrap by width
	public string GetFormattedTextExtern(string text, GUIText guiText)
	{
		m_splittedText = text.Split(new char[]{' '});
		
		GUIStyle guiStyle = new GUIStyle();
		
		string auxString = GetFormattedText(guiStyle,guiText);
		
		return auxString;
	}
	
	//
	//	Update
	//
	void Update()
	{
		// The back action is Escape on Android and the A key on every other platform.
		if( Application.platform == RuntimePlatform.Android )
		{
			if( Input.GetKeyUp(KeyCode.Escape) && m_backButtonScreen != string.Empty )
			{
				RootControl.changeScreen(m_backButtonScreen);
			}
		}
		else
		{
			if( Input.GetKeyUp(KeyCode.A) && m_backButtonScreen != string.Empty )
			{
				RootControl.changeScreen(m_backButtonScreen);
			}
		}
	}
	
	//
	//	Update 
	//
	public void ManualUpdate()
	{
		// Runs the same back-key check whenever it is called.
		Update();
	}
	
	/// <summary>
	/// Builds the pop-up at z 20, its texts and button at 21 and the button label at 22, so each
	/// layer draws in order; all pieces are children of m_errorLayer.
	/// </summary>
	protected virtual void ShowPopUp(string message, string topMessage)
	{
		if(m_errorDisplayed) return;
		
		m_errorDisplayed = true;
		
		m_errorLayer = addElement("ErrorLayer", "UI/Textures/Varios/popup_ventana", new Vector3(0.5f,0.6f,20.0f), Anchor.center, null, true);

		GameObject error = addText("TextError", message, new Rect(0.0f, 0.26f, 0.65f, 0.7f), TextAlignment.Center, false, Color.black, TextElement.FontSize.Medium, m_errorLayer.transform);
		m_errorMessage = error.GetComponent<GUIText>();
		Vector3 v = error.transform.localPosition;
		v.z = 21f;
		error.transform.localPosition = v;
		
		m_errorButtonLayer = addText("TextErrorTop", topMessage, new Rect(0.0f, 0.434f, 0.65f, 0.5f), TextAlignment.Center, false, Color.white, TextElement.FontSize.Medium, m_errorLayer.transform);
		m_errorMessageTop = m_errorButtonLayer.GetComponent<GUIText>();
		Vector3 v2 = m_errorButtonLayer.transform.localPosition;
		v2.z = 21f;
		m_errorButtonLayer.transform.localPosition = v2;
		
		m_okButton = addElement("OKButton", "UI/Textures/Botones/btnOk", new Vector3(0.0f, -0.32f, 21.0f), Anchor.center, m_errorLayer.transform, true);
		// Pressing OK runs ClosePopUp through ButtonControl.OnEvent.
		m_okButton.AddComponent<ButtonControl>().OnEvent = delegate(object _param) {
			ClosePopUp();
		};

		GameObject okMsg = addText("OKMessage", LocalizationManager.GetTextById(148), new Rect(0.0f, 0.22f, 0.3f, 0.2f), TextAlignment.Center, false, Color.white, TextElement.FontSize.Medium, m_okButton.transform);
		Vector3 v3 = okMsg.transform.localPosition;
		v3.z = 22f;
		okMsg.transform.localPosition = v3;
	}
	
	/// <summary>
	/// HideOkButton and ShowOkButton switch the OK button, while HideOKButton and ShowOKButton
	/// switch the top message object; all four need ShowPopUp to have run first.
	/// </summary>
	protected virtual void HideOkButton()
	{
		m_okButton.SetActive(false);
	}
	
	protected virtual void ShowOkButton()
	{
		m_okButton.SetActive(true);
	}
	
	protected void HideOKButton()
	{
		m_errorButtonLayer.SetActive(false);
	}
	
	protected void ShowOKButton()
	{
		// Clears the flag without closing anything, so ShowPopUp can open again.
		m_errorDisplayed = false;
		
		m_errorButtonLayer.SetActive(true);
	}

	protected virtual void ClosePopUp()
	{
		m_errorDisplayed = false;
		// Destroying the layer also removes its children, the texts and the OK button among them.
		Object.Destroy(m_errorLayer);
	}
}
