/*
 * Lays out a string as GUIText inside a bounds rectangle given in 640x960 design units, with an
 * optional black drop shadow. Init scales bounds and parent size to the real screen, picks a font
 * from a fixed size table or by shrinking until the wrapped text fits, and word-wraps through
 * GetFormattedText. It then measures the wrapped text, derives an offset from the alignment and
 * applies it with PlaceText. m_guiStyle is shared state: the font pickers create it and every
 * later measurement depends on it.
 */
using UnityEngine;

public class TextElement : MonoBehaviour 
{
	protected Rect m_textBounds;
	string[] m_splittedText;
	protected Vector2 m_parentSize;
	
	string m_text;
	protected GUIText m_mainText;
	protected GUIText m_mainTextShadow;
	protected GameObject m_mainTextObj;
	protected GameObject m_mainTextShadowObj;
	protected string m_textComplete;
	protected GUIStyle m_guiStyle;
	protected Vector2 m_textSize;
	
	protected Vector2 m_initPosition; 
	protected Vector2 m_movementOffset;
	protected TextAlignment m_alignment;
	protected Vector2 m_originalParentSize;
	protected Vector2 m_resetPosition;
	protected Vector2 m_resetPositionShadow;
	protected bool m_shadowEnabled;
	
	protected Color m_color = Color.white;
	
	protected GameObject m_fondoColor;
	
	public enum FontSize
	{
		Auto=0,
		Small=1,
		Medium=2,
		Big=3,
		Ingame=4,
		Huge=5,
		Huge2=6
	};
	
	private FontSize m_fontSize;

	/// <summary>
	/// Design resolution for all bounds and parent sizes; being static, it affects every instance.
	/// On a 320x480 screen a bounds x of 100 becomes 50.
	/// </summary>
	public static Vector2 m_baseScreenRes=new Vector2(640, 960);
	
	/// <summary>
	/// The overloads set m_fontSize and m_color before delegating here; both are fields, so values
	/// from an earlier Init carry over, and m_fontSize starts as Auto.
	/// </summary>
	public void Init(string text, Rect textBounds,Vector2 parentSize,TextAlignment alignment,  bool shadowEnabled )
	{
		
		m_text=text;
		m_parentSize=parentSize;
		m_originalParentSize=parentSize;
		m_alignment=alignment;
		m_shadowEnabled=shadowEnabled;
		// Must run before anything touches m_mainText, and after m_shadowEnabled is set, since the
		// shadow object is only built when that flag is true.
		CreateTextObjects();
		m_textBounds.x=textBounds.x/m_baseScreenRes.x*Screen.width;
		m_textBounds.y=textBounds.y/m_baseScreenRes.y*Screen.height;
		m_textBounds.width=textBounds.width/m_baseScreenRes.x*Screen.width;
		m_textBounds.height=textBounds.height/m_baseScreenRes.y*Screen.height;
		
		m_splittedText=m_text.Split(' ');
		
		m_parentSize.x=parentSize.x/m_baseScreenRes.x*Screen.width;
		m_parentSize.y=parentSize.y/m_baseScreenRes.y*Screen.height;
		
		if(m_fontSize==FontSize.Auto)
			m_mainText.font=GetProperFont(m_text);
		else
			m_mainText.font=GetFixedFont(m_fontSize);
		m_mainText.anchor=TextAnchor.UpperLeft;
		
		m_mainText.guiText.material.color=m_color;
		if(m_shadowEnabled)
		{
			m_mainTextShadow.font=m_mainText.font;
			m_mainTextShadow.fontSize=m_mainText.fontSize;
			m_mainTextShadow.anchor=TextAnchor.UpperLeft;
			
			m_mainTextShadow.guiText.material=m_mainTextShadow.font.material;
			m_mainTextShadow.guiText.material.color=Color.black;
		}
		m_mainText.lineSpacing=1.07f;
		
		
		
		// Measures the wrapped text the font picker left in guiText, with the style that picker
		// configured; CalculateInitPosition needs this size.
		m_textSize=m_guiStyle.CalcSize(new GUIContent(m_mainTextObj.guiText.text));
		
		
		CalculateInitPosition();
		PlaceText();
		if(m_shadowEnabled)
		{
			m_mainTextShadow.text=m_mainText.text;
		}
	}
	
	public void Init(string text, Rect textBounds,Vector2 parentSize,TextAlignment alignment,  bool shadowEnabled, FontSize size )
	{
		m_fontSize=size;
		Init(text, textBounds,parentSize,  alignment,  shadowEnabled );
		
	}
	
	public void Init(string text, Rect textBounds,Vector2 parentSize,TextAlignment alignment,  bool shadowEnabled, Color color, FontSize size )
	{
		m_fontSize=size;
		m_color=color;
		Init(text, textBounds,parentSize,  alignment,  shadowEnabled, m_fontSize );
	}
	
	public void Init(string text, Rect textBounds,Vector2 parentSize,TextAlignment alignment,  bool shadowEnabled, Color color)
	{
		m_color=color;
		Init(text, textBounds,parentSize,  alignment,  shadowEnabled );
	}
	
	public void InitTranslatedText(int textId, Rect textBounds,Vector2 parentSize, TextAlignment alignment)
	{
		Init(LocalizationManager.GetTextById(textId), textBounds,parentSize, alignment, true);
		
	}
	
	/// <summary>
	/// Picks font and size from Blackboard by enum, with unknown values falling back to medium,
	/// builds a new m_guiStyle from them and writes the wrapped text into guiText.
	/// </summary>
	public Font GetFixedFont(FontSize size)
	{	
		m_guiStyle=new GUIStyle();
		Font current;
		int proper;
		if(size==FontSize.Big)
		{
			current=Blackboard.m_apexNewBold;
			proper=Blackboard.bigFontSize;
		}
		else if(size==FontSize.Medium)
		{
			current=Blackboard.m_apexNewMedium;
			proper=Blackboard.medFontSize;
		}
		else if(size==FontSize.Small)
		{
			current=Blackboard.m_apexNewMedium;
			proper=Blackboard.smallFontSize;
		}
		else if(size==FontSize.Ingame)
		{
			current=Blackboard.m_tonduInGame;
			proper=Blackboard.ingameFontSize;
		}
		else if(size==FontSize.Huge)
		{
			current=Blackboard.m_apexNewBold;
			proper=Blackboard.hugeFontSize;
		}
		else if(size==FontSize.Huge2)
		{
			current=Blackboard.m_apexNewBold;
			proper=Blackboard.hugeFontSize2;
		}
		else
		{
			current=Blackboard.m_apexNewMedium;
			proper=Blackboard.medFontSize;
		}
		
		m_guiStyle.font=current;
		
		m_mainText.font=current;
		m_mainText.fontSize=proper;
		m_guiStyle.fontSize=proper;
		
		string formattedText=GetFormattedText(m_guiStyle);
		
		m_mainTextObj.guiText.text=formattedText;
		
		return current;
	}
	
	/// <summary>
	/// Tries the bold font at big size, then the medium font at medium and then small size,
	/// stepping down only while the wrapped text exceeds 95% of the bounds width or height; small
	/// is kept even if it still overflows.
	/// </summary>
	public Font GetProperFont(string text)
	{
		m_guiStyle=new GUIStyle();
		Font current=Blackboard.m_apexNewBold;
		
		string formattedText;
		m_guiStyle.font=current;
		m_guiStyle.fontSize=Blackboard.bigFontSize;
		
		GUIContent content=new GUIContent(m_mainTextObj.guiText.text);
		
		formattedText=GetFormattedText(m_guiStyle);
		m_mainTextObj.guiText.text=formattedText;
		
		Vector2 size=m_guiStyle.CalcSize(new GUIContent(formattedText));
		
		if(size.x>m_textBounds.width*0.95f || size.y>m_textBounds.height*0.95f)
		{
			current=Blackboard.m_apexNewMedium;
			m_guiStyle.font=current;
			
			m_guiStyle.fontSize=Blackboard.medFontSize;
			
			formattedText=GetFormattedText(m_guiStyle);
			
			m_mainTextObj.guiText.text=formattedText;
			
			size=m_guiStyle.CalcSize(new GUIContent(formattedText));
			
			if(size.x>m_textBounds.width*0.95f || size.y>m_textBounds.height*0.95f)
			{

				m_guiStyle.fontSize=Blackboard.smallFontSize;
				size=m_guiStyle.CalcSize(content);
				
				formattedText=GetFormattedText(m_guiStyle);
				
				m_mainTextObj.guiText.text=formattedText;
				
				size=m_guiStyle.CalcSize(new GUIContent(formattedText));
				
				
			}
		}
		
		m_mainText.font=m_guiStyle.font;
		m_mainText.fontSize=m_guiStyle.fontSize;
		
		return current;
	}
	
	/// <summary>
	/// Greedy word wrap: each word is measured with m_guiStyle against the current line in prev and
	/// either appended with a space or starts a new line once the width reaches the bounds. With
	/// width 100, if 'aabb' measures 90 and 'aa bbcc' 130, 'aa bb cc' becomes 'aa bb' and 'cc' on
	/// two lines. Measuring writes into guiText, so callers overwrite it with the result.
	/// </summary>
	public string GetFormattedText(GUIStyle guiStyle)
	{
		
		string result=string.Empty;
		
		string skip="~";
		
		int i;
		
		string prev=string.Empty;
		
		string piece=string.Empty;
		
		for(i=0;i<m_splittedText.Length;i++)
		{
			
			piece=m_splittedText[i];
			// A lone '~' token adds a newline to result directly, without flushing the line being
			// built in prev.
			if(piece==skip)
			{
				result+="\n";
			}
			else
			{
				m_mainTextObj.guiText.text=prev+piece;
				Vector2 size=m_guiStyle.CalcSize(new GUIContent(m_mainTextObj.guiText.text));
				
				if(size.x<m_textBounds.width)
				{
					if(prev!=string.Empty)
						prev+=" ";
					
					prev+=piece;
					
					
				}
				else
				{
					
					result+=prev+"\n";
					
					
					prev=piece;
					
				}
			}
		}
		
		result+=prev;
		
		// Example: the text '~' leaves result as just a newline, which is replaced by the token,
		// so '~' is returned.
		if(result=="\n")
		{
			result=piece;
		}
		
		return result;
	}
	
	/// <summary>
	/// Y reduces to parent height minus bounds.y minus text height, e.g. 960 - 100 - 40 = 820. For
	/// centre alignment, bounds x 100, width 200 and text width 80 give x 160; Right and any other
	/// value align to the right edge.
	/// </summary>
	protected void CalculateInitPosition()
	{
		m_movementOffset=new Vector2(m_parentSize.x, m_parentSize.y);
		
		m_initPosition.y=(m_parentSize.y-m_textBounds.y-m_textBounds.height)+(m_textBounds.height-m_textSize.y);
		
		if(m_alignment==TextAlignment.Left)
		{
			m_initPosition.x=m_textBounds.x;
		}
		else if(m_alignment==TextAlignment.Center)
		{
			m_initPosition.x=m_textBounds.x+(m_textBounds.width-m_textSize.x)/2;
		}
		else
		{
			m_initPosition.x=m_textBounds.x+(m_textBounds.width-m_textSize.x);
		}
		
		
	}
	
	
	private void CreateTextObjects()
	{	
		m_mainTextObj=new GameObject();
		m_mainText=m_mainTextObj.AddComponent<GUIText>();
		m_mainText.text=m_text;
		m_mainText.name="text";
		m_mainTextObj.transform.parent=transform;		
		// The main text sits at z 3 and the shadow at z 2 so the main text draws over its shadow.
		m_mainTextObj.transform.localPosition=new Vector3(0,0,3);
		
		if(m_shadowEnabled)
		{
			m_mainTextShadowObj=new GameObject();
			m_mainTextShadow=m_mainTextShadowObj.AddComponent<GUIText>();
			m_mainTextShadow.text=m_text;
			m_mainTextShadow.name="Shadow_text";
			m_mainTextShadowObj.transform.parent=transform;
			m_mainTextShadowObj.transform.localPosition=new Vector3(0,0,2);		
			
			m_mainTextShadow.material.color=Color.black;
		}
		
	}
	
	/// <summary>
	/// Toggles: a text already at its init position is moved back by the whole scaled parent size,
	/// otherwise it snaps to the init position; the shadow then follows at (-1, +2) design pixels
	/// scaled to the screen.
	/// </summary>
	public void PlaceText()
	{
		if(m_mainText.guiText.pixelOffset==m_initPosition)
		{
			m_mainText.guiText.pixelOffset-=m_movementOffset;
		}
		else
		{
			m_mainText.guiText.pixelOffset=m_initPosition;
		}
		
		if(m_shadowEnabled)
			m_mainTextShadow.guiText.pixelOffset=m_mainText.guiText.pixelOffset+new Vector2(-1.0f/m_baseScreenRes.x*Screen.width,2.0f/m_baseScreenRes.y*Screen.height);
	}
	
	
	public void MoveText(Vector2 offset)
	{
		m_mainText.guiText.pixelOffset+=offset;
		
		if(m_shadowEnabled)
			m_mainTextShadow.guiText.pixelOffset+=offset;
	}
	
	
	
}
