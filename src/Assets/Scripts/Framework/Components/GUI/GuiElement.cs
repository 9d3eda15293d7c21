/*
 * Builds one on-screen image. A child object named MainTexture gets a GUITexture loaded by name
 * from TextureLibrary, sized by the ratio of screen height to Blackboard.BaseScreenRes, and placed
 * from a position given in base-resolution units with a top-left origin. Init anchors the image at
 * its bottom centre, InitHUD at its centre, and InitInsideParent sets a pixel inset relative to a
 * parent's height instead of moving this object. The adaptation methods adjust sizes and the
 * shared m_offSetImage for screens whose aspect differs from the base resolution.
 */
using UnityEngine;

/// <summary>
/// Class that represents all the elements that can be seen in the apps
/// </summary>
public class GuiElement : MonoBehaviour
{
	protected string m_action;
	protected string m_imageName;
	/// <summary>
	/// Created by CreateMainTexture; the other methods read it, so one of the Init methods must run
	/// first.
	/// </summary>
	protected GameObject m_mainTextureObj;
	protected Vector2 m_positionOriginal;
	//transform coordinates
	protected Vector2 m_transformedPosition;
	//pixel coordinates
	protected Vector2 m_pixelPosition;
	protected GameObject m_textObject;
	
	protected Vector2 m_mainTextureSize;
	protected Vector2 m_mainTextureOriginalSize;
	protected string m_objectName;
	/// <summary>
	/// Set only by SetScale, so AdaptImageRatio needs Init or InitInsideParent to have run; InitHUD
	/// alone leaves it unset.
	/// </summary>
	protected GUITexture m_curImage;
	/// <summary>
	/// Filled by the two AdaptImageBasedOn methods. Its x is added into m_pixelPosition by both
	/// position setters, and only Init resets it to zero.
	/// </summary>
	protected Vector2 m_offSetImage;
	
	
	#region Interface methods
	/// <summary>
	/// Initializes the gui element using an image position and a path of where is the image
	/// </summary>
	public virtual void Init( Vector2 position, string objectName, string imageName)
	{
		m_positionOriginal = position;
		m_imageName = imageName;
		m_offSetImage = Vector2.zero;
		
		CreateMainTexture(objectName);
		SetScale(m_mainTextureObj.GetComponent<GUITexture>());
		SetPosition(position);
	}
	
	
	public virtual void InitHUD( Vector2 position, string objectName, string imageName)
	{
		m_positionOriginal = position;
		m_imageName = imageName;
		
		CreateMainTexture(objectName);
		SetScaleHUD(m_mainTextureObj.GetComponent<GUITexture>());
		SetPositionHUD(position);
	}
	
	
	public virtual void InitInsideParent( Vector2 position, string objectName, string imageName, Vector2 parentSize)
	{
		Rect pixInset = new Rect();
		
		m_positionOriginal = position;
		m_imageName = imageName;
		
		CreateMainTexture(objectName);
		SetScale(m_mainTextureObj.GetComponent<GUITexture>());
		
		
		pixInset.width = m_mainTextureSize.x;
		pixInset.height = m_mainTextureSize.y;
		
		pixInset.x = position.x / Blackboard.BaseScreenRes.x * Screen.width;
		// Flips y so that position gives the image's top edge inside a parent whose height is in
		// base units. With a screen matching the base height, parent height 300, y 50 and image
		// height 40 give an inset y of 210.
		pixInset.y = parentSize.y * (Screen.height / Blackboard.BaseScreenRes.y) - (position.y / Blackboard.BaseScreenRes.y * Screen.height) - pixInset.height;
		m_mainTextureObj.GetComponent<GUITexture>().pixelInset = pixInset;
	}
	
	
	protected void CreateMainTexture(string objectName)
	{
		m_objectName = objectName;
		name = "GUI_" + objectName;
		// The text reference is cleared here, so SetText has to be called after initialising.
		m_textObject = null;
		m_mainTextureObj = new GameObject();
		m_mainTextureObj.AddComponent<GUITexture>();
		m_mainTextureObj.name="MainTexture";
		m_mainTextureObj.GetComponent<GUITexture>().texture = TextureLibrary.GetTexture(m_imageName);
		
		if(m_mainTextureObj.GetComponent<GUITexture>().texture == null)
		{
			Debug.LogError("ERROR AL CARGAR LA TEXTURA " +  m_imageName + " PARA EL ELEMENTO " + objectName);
		}
		m_mainTextureObj.transform.parent = gameObject.transform;
	}
	
	
	protected void SetPosition(Vector2 position)
	{
		Texture texture = m_mainTextureObj.guiTexture.texture;
		
		// Puts the pivot at the image's bottom centre to match SetScale's inset, then flips y into
		// viewport space. With a 1000x800 base, position (100,200) and a 50x40 texture, the pivot
		// is (125,240) and transform.position becomes (0.125, 0.7, 0).
		m_transformedPosition.x = position.x + texture.width * 0.5f;
		m_transformedPosition.y = position.y + texture.height;
		
		transform.position = new Vector3(m_transformedPosition.x / Blackboard.BaseScreenRes.x, 1.0f - m_transformedPosition.y / Blackboard.BaseScreenRes.y, 0.0f);
		m_pixelPosition = new Vector2(position.x / Blackboard.BaseScreenRes.x * Screen.width + m_offSetImage.x, transform.position.y * Screen.height);
	}
	
	
	protected void SetScale(GUITexture image)
	{
		m_curImage = image;
		Vector2 size = Vector2.zero;
		// One height-based ratio scales both sides, keeping the aspect. A 200x100 texture on a
		// screen twice the base height gets a 400x200 inset at (-200, 0), bottom centre on the
		// pivot.
		float ratio = Screen.height / Blackboard.BaseScreenRes.y;
		
		size.x = image.texture.width * ratio;
		size.y = image.texture.height * ratio;
		
		image.pixelInset = new Rect(- size.x * 0.5f, 0, size.x, size.y);
		
		
		m_mainTextureOriginalSize = new Vector2(image.texture.width, image.texture.height);
		m_mainTextureSize = new Vector2(size.x, size.y);
	}
	
	
	protected void SetPositionHUD(Vector2 position)
	{
		Texture texture = m_mainTextureObj.guiTexture.texture;
		
		m_transformedPosition.x = position.x + texture.width * 0.5f;
		m_transformedPosition.y = position.y + texture.height * 0.5f;
		
		
		transform.position = new Vector3(m_transformedPosition.x / Blackboard.BaseScreenRes.x, 1.0f - m_transformedPosition.y / Blackboard.BaseScreenRes.y, 0.0f);
		m_pixelPosition = new Vector2(position.x / Blackboard.BaseScreenRes.x * Screen.width + m_offSetImage.x, transform.position.y * Screen.height);
	}
	
	
	protected void SetScaleHUD(GUITexture image)
	{
		Vector2 size = Vector2.zero;
		float ratio = Screen.height / Blackboard.BaseScreenRes.y;
		
		size.x = image.texture.width * ratio;
		size.y = image.texture.height * ratio;
		
		image.pixelInset = new Rect(- size.x * 0.5f, - size.y * 0.5f, size.x, size.y);
		// With a zero scale, the drawn size comes from pixelInset alone.
		transform.localScale = Vector3.zero;
		
		
		m_mainTextureOriginalSize = new Vector2(image.texture.width, image.texture.height);
		m_mainTextureSize = new Vector2(image.pixelInset.width, image.pixelInset.height);
	}
	
	
	#region adaptation functions
	/// <summary>
	/// Adapts the size of the image based on new screen width
	/// used for the png that need to be centered on the bottom part of the screen and position correctly on the top part of the screen
	/// </summary>
	public Vector2 AdaptImageBasedOnWidth (GUITexture image)
	{
		Vector2 imSize = new Vector2 ();
		// Scales the width by screen width and keeps the aspect for the height. It stores in
		// m_offSetImage.y how far that height differs from a purely height-scaled one. For a
		// 100x50 texture, base 1000x500 and screen 2000x500, the size is 200x100 and the offset is
		// (50 - 100) * 2 = -100. The image itself is left unchanged.
		imSize.x = (image.texture.width / Blackboard.BaseScreenRes.x) * Screen.width;
		float ratio = imSize.x / image.texture.width;
		imSize.y = image.texture.height * ratio;
		
		float screenSizeOriginalHeight = (image.texture.height / Blackboard.BaseScreenRes.y) * Screen.height;
		float screenRatioHeight = imSize.y / screenSizeOriginalHeight;
		m_offSetImage.y = (screenSizeOriginalHeight - imSize.y) * screenRatioHeight;
		
		return imSize;
	}
	
	
	public Vector2 AdaptImageBasedOnHeight (GUITexture image)
	{
		Vector2 imSize = new Vector2 ();
		imSize.y = (image.texture.height / Blackboard.BaseScreenRes.y) * Screen.height;
		float ratio = imSize.y / image.texture.height;
		imSize.x = image.texture.width * ratio;
		
		//calcualte and apply the offset
		float screenSizeOriginalWidth = (image.texture.width / Blackboard.BaseScreenRes.x) * Screen.width;
		float screenRatioWidth = imSize.x / screenSizeOriginalWidth;
		// Uses a quarter of the difference. A 100x50 texture, base 1000x500 and screen 1000x1000
		// give 200x100 and an offset of ((100 - 200) / 4) * 2 = -50.
		m_offSetImage.x = ((screenSizeOriginalWidth - imSize.x) / 4.0f) * screenRatioWidth;
		
		return imSize;
	}
	
	
	public void AdaptImageRatio ()
	{
		Rect oldFormat = m_curImage.pixelInset;
		float oldHeight = oldFormat.height;
		float oldWidth = oldFormat.width;
		
		// On width-adapted screens, the height follows the screen height ratio and y moves down by
		// the growth, so the top edge stays put. Otherwise the width follows the screen width
		// ratio and x moves left by a quarter of the growth.
		if (Blackboard.ratioAdaptedToWidth)
		{
			oldFormat.height = (m_mainTextureOriginalSize.y / Blackboard.BaseScreenRes.y) * Screen.height;
			oldFormat.y -= (oldFormat.height - oldHeight);
		}
		else
		{
			oldFormat.width = (m_mainTextureOriginalSize.x / Blackboard.BaseScreenRes.x) * Screen.width;
			oldFormat.x -= ((oldFormat.width - oldWidth) / 4.0f);
		}
		m_curImage.pixelInset = oldFormat;
	}
	
	
	protected Rect GetObjectPosition (GUITexture imageTexture)
	{
		return new Rect(m_pixelPosition.x, m_pixelPosition.y, imageTexture.texture.width, imageTexture.texture.height);
	}
	#endregion
	
	
	public void SetText (GameObject textObject)
	{
		m_textObject = textObject;
	}
	
	
	public Vector2 GetOriginalPosition ()
	{
		return m_positionOriginal;
	}
	
	
	public Vector2 GetMainTextureSize ()
	{
		return m_mainTextureSize;
	}
	
	
	public Vector2 GetMainTextureOriginalSize ()
	{
		return m_mainTextureOriginalSize;
	}
	
	
	public Vector2 GetRatioOffset ()
	{
		return m_offSetImage;
	}
	
	#endregion
}
