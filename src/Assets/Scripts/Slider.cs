using UnityEngine;
using System.Collections.Generic;

/** @file Slider.cs
 *  @brief Generic slider.
 */

/**
 *  @brief Base slider.
 *  Subclasses create, handle and add their own elements.
 */
public class Slider : GuiElement {
	public enum SliderState{
		MovingLeft = 0x01,
		MovingRight = 0x02,
		Iddle = 0x03
	};

	public enum SliderComponent{
		Image = 0x01,
		TextParagraph = 0x02
	};

	protected Vector2 m_initPosition;
	protected Vector2 m_destinationPosition;
	protected float m_offset;
	protected bool m_isMoving;
	protected Dictionary<string , GameObject> m_elements = new Dictionary<string, GameObject>();
	protected GameObject m_carouselParent;
	protected string m_sliderName;
	protected int m_sliderNumber;
	protected float m_sliderYPosition;

	protected Vector2 m_sliderSize;
	protected Vector2 m_centerPixelPos;
	
	
	protected float m_transitionTime;
	private float m_initVel = 2.5f;
	private float m_acceleration = 4.0f;
	
	protected SliderState m_state;
	
	/**
     * Init slider
     * @param yPosition : y position of the title.
     * @param carouselParentGo: the object which contain this slider
     * @param objectName : name of this slider
     * @param sliderNumber : Number of this slider
	 */
	public void InitSlider(float yPosition, GameObject carouselParent, string objectName, int sliderNumber){
		m_sliderName = objectName;
		m_transitionTime = 0.0f;
		m_isMoving = false;
		m_state = SliderState.Iddle;
		
		m_carouselParent = carouselParent;
		m_sliderNumber = sliderNumber;
		m_sliderYPosition = yPosition;

		string slideBackgroundName = m_carouselParent.GetComponent<CarouselMenu>().GetSlideBackgroundName();
		if(slideBackgroundName != string.Empty){
			//Se coloca la imagen de fondo
			Init(Vector2.zero, m_sliderName, slideBackgroundName);
			m_sliderSize = new Vector2((float)m_mainTextureObj.GetComponent<GUITexture>().texture.width, (float)m_mainTextureObj.GetComponent<GUITexture>().texture.height);
		}else{
			//El backgound debe ser en negro y de tamaño resolución base para evitar problemas en no antialias
			m_sliderSize = Blackboard.BaseScreenRes;
		}
		gameObject.transform.position = new Vector3(sliderNumber, 0,0);
	}
	
	public void SetInitialPosition(float offsetYPosition){
		gameObject.transform.localScale = Vector3.zero;
		Vector2 size = m_sliderSize;
		
		float additionalX = (Blackboard.BaseScreenRes.x - size.x)/2;
		
		Vector2 newPosition = new Vector2(0,0);
		newPosition.x = Blackboard.BaseScreenRes.x * m_sliderNumber + additionalX;
		newPosition.y = offsetYPosition;
		SetPosition (newPosition);
		
		m_initPosition = new Vector2(transform.position.x, transform.position.y);
	}
	
	/**
     * Sets the new offset for the slider.
     * @param newPosition : the offset position.
     */
	public void SetNewPosition(float newPosition){
		m_offset = newPosition;
		if(m_offset < 0){
			m_destinationPosition = new Vector2(m_initPosition.x + m_offset, m_initPosition.y);
			m_state = SliderState.MovingLeft;
		}else if(m_offset > 0){
			m_destinationPosition = new Vector2(m_initPosition.x + m_offset, m_initPosition.y);
			m_state = SliderState.MovingRight;
		}
	}
	
	protected void GetCenterPixelPosition(){
		m_centerPixelPos.x = gameObject.transform.position.x * Blackboard.BaseScreenRes.x;
		m_centerPixelPos.x += m_sliderSize.x/2 / Screen.width  * Blackboard.BaseScreenRes.x;

		m_centerPixelPos.y = gameObject.transform.position.y * Blackboard.BaseScreenRes.y;
		m_centerPixelPos.y += m_sliderSize.y/2 / Screen.height  * Blackboard.BaseScreenRes.y;
	}
	

	public void UpdatePosition(float updatedPos){
		transform.position = new Vector3(m_initPosition.x + updatedPos, m_initPosition.y, 1.0f);
	}
	
	protected void AddElement(GameObject element, Vector2 position){
		//Apadimos al diccionario
		element.transform.parent = gameObject.transform;
		m_elements.Add(element.name, element);
	}
	

	public void Update(){
		if(m_state != SliderState.Iddle){
			//Add time
			m_transitionTime += Time.deltaTime;
			
			float distanceOffset = this.m_initVel * m_transitionTime + (this.m_acceleration * m_transitionTime * m_transitionTime)/2;
			
			float finalXPos;
			if(m_state == SliderState.MovingLeft){
				finalXPos = m_initPosition.x - distanceOffset;
				if(finalXPos < m_destinationPosition.x){
					finalXPos = m_destinationPosition.x;
					m_state = SliderState.Iddle;
					m_initPosition = m_destinationPosition;
					m_transitionTime = 0;
				}
			}else{
				finalXPos = m_initPosition.x + distanceOffset;
				if(finalXPos > m_destinationPosition.x){
					finalXPos = m_destinationPosition.x;
					m_state = SliderState.Iddle;
					m_initPosition = m_destinationPosition;
					m_transitionTime = 0;
				}	
			}
			
			transform.position = new Vector3(finalXPos, transform.position.y, transform.position.z);
		}
	}
	
	/**
     * Gets the slider name.
     * @returns the slider name
     */
	public string GetName(){
		return m_sliderName;
	}
	
	/**
     * Añade un párrafo de texto indicándole la posición, el número del elemento, 
     * el nombre del elemento padre, si está centrado o no y si tiene sombra o no
     */
	protected virtual void AddTextParagraph(Rect textPosition, string textParagraph, string name, TextAlignment alignment, bool shadow){
		GameObject textElement = new GameObject();
		textElement.transform.parent = gameObject.transform;

		Rect bounds;
		bounds =  new Rect();
		bounds.x = gameObject.transform.position.x * Blackboard.BaseScreenRes.x;
		bounds.y = gameObject.transform.position.y * Blackboard.BaseScreenRes.y;
		bounds.width = m_sliderSize.x;
		bounds.height = m_sliderSize.y;
		textElement.AddComponent<TextElement>().Init(textParagraph, textPosition, new Vector2(bounds.width, bounds.height), alignment, shadow);
		textElement.name = name;
	}

	/**
     * Añade un párrafo de texto indicándole la posición, el número del elemento, 
     * el nombre del elemento padre, si está centrado o no y si tiene sombra o no
     */
	protected virtual void AddTextParagraph(Rect textPosition, string textParagraph, string name, TextAlignment alignment, bool shadow, TextElement.FontSize size){
		GameObject textElement = new GameObject();
		textElement.transform.parent = gameObject.transform;

		Rect bounds;
		bounds =  new Rect();
		bounds.x = gameObject.transform.position.x * Blackboard.BaseScreenRes.x;
		bounds.y = gameObject.transform.position.y * Blackboard.BaseScreenRes.y;
		bounds.width = m_sliderSize.x;
		bounds.height = m_sliderSize.y;
		textElement.AddComponent<TextElement>().Init(textParagraph, textPosition, new Vector2(bounds.width, bounds.height), alignment, shadow, size);
		textElement.name = name;
	}	

	protected virtual void AddTextParagraph(Rect textPosition, string textParagraph, string name, TextAlignment alignment, bool shadow, Color color, TextElement.FontSize size){
		GameObject textElement = new GameObject();
		textElement.transform.parent = gameObject.transform;

		Rect bounds;
		bounds =  new Rect();
		bounds.x = gameObject.transform.position.x * Blackboard.BaseScreenRes.x;
		bounds.y = gameObject.transform.position.y * Blackboard.BaseScreenRes.y;
		bounds.width = m_sliderSize.x;
		bounds.height = m_sliderSize.y;
		textElement.AddComponent<TextElement>().Init(textParagraph, textPosition, new Vector2(bounds.width, bounds.height), alignment, shadow, color, size);
		textElement.name = name;
	}		

	/**
     * Añade un párrafo de texto indicándole la posición, el número del elemento, 
     * el nombre del elemento padre, si está centrado o no y si tiene sombra o no
     */
	protected virtual void AddTextParagraph(Rect textPosition, string textParagraph, string name, TextAlignment alignment, bool shadow, Color color){
		GameObject textElement = new GameObject();
		textElement.transform.parent = gameObject.transform;
		
		Rect bounds;
		bounds =  new Rect();
		bounds.x = gameObject.transform.position.x * Blackboard.BaseScreenRes.x;
		bounds.y = gameObject.transform.position.y * Blackboard.BaseScreenRes.y;
		bounds.width = m_sliderSize.x;
		bounds.height = m_sliderSize.y;
		textElement.AddComponent<TextElement>().Init(textParagraph, textPosition, new Vector2(bounds.width, bounds.height), alignment, shadow, color);
		textElement.name = name;
	}

	/**
     * Añade un párrafo de texto indicándole la posición, el número del elemento, 
     * el nombre del elemento padre, si está centrado o no y si tiene sombra o no,
	 * de forma traducida
     */
	protected virtual void AddTextParagraphTranslated(Rect textPosition, int textId, string name, TextAlignment alignment){
		AddTextParagraph(textPosition, LocalizationManager.GetTextById(textId), name, alignment, false);
	}

	/**
     * Add the title.
	 * @param bounds: posicion x en pixeles del titulo
	 * @param color: color del titulo
     */
	protected virtual void AddTitle(Rect bounds, Color color){
		AddTextParagraph(bounds, m_sliderName, "SliderTitle", TextAlignment.Left, false, color);
	}

	/**
     * Virtual function. To be override.
     * The slider can have a footer number to identify the num of the slider
     */
	public virtual void AddFooterNumber(int itemNumber){}

	
	/**
     * Añade una imagen dentro del elemento indicándole la posición, el número del elemento, 
     * el nombre del elemento padre y el tamaño que ocupa con respecto al elemento padre	*/
	protected virtual void AddImage(Vector2 position, string imageName){
		GameObject imageElement = new GameObject();
		imageElement.transform.parent = gameObject.transform;
		if(m_mainTextureSize == Vector2.zero){
			m_mainTextureSize = Blackboard.BaseScreenRes;
		}
		imageElement.AddComponent<GuiElement>().InitInsideParent(position, "Image_" + imageName, imageName, m_mainTextureSize);
		//Texturas al fondo
		imageElement.transform.Find("MainTexture").position = new Vector3(0, 0, 6);
		string[] names = imageName.Split('/');
		imageElement.name = "Image_" + names[names.Length-1];
	}
	
    /**
     * Add a new rack to the RACK carousel.
     */
	protected void AddRack(Vector2 position, Rect parentBounds, sbyte[] scores, string imageName, int rackNumber){
		GameObject rackElement = new GameObject();
		rackElement.transform.parent = gameObject.transform;

		rackElement.AddComponent<Rack>().Init(position, parentBounds, scores, imageName, rackNumber);

	}
	/**
     * Obtener la posicion de un elemento en la resolucion actual.
     */
	public Rect GetPositionInCurResolution(Vector2 position, Vector2 size){
		
		Rect finalRect = transform.Find("MainTexture").GetComponent<GUITexture>().pixelInset;

		//Obtengo la posicion en coordenadas de la resolucion base
		Vector2 middlePoint;
		middlePoint.x = finalRect.width/2;
		middlePoint.y = finalRect.height/2;
		
		Vector2 posCurResolution;
		posCurResolution.x = (position.x/Blackboard.BaseScreenRes.x)*Screen.width;
		posCurResolution.y = (position.y/Blackboard.BaseScreenRes.y)*Screen.height*-1;
	
		//Le aplico la posicion a dicho punto
		finalRect.x = middlePoint.x + posCurResolution.x - size.x/2;
		finalRect.y = middlePoint.y + posCurResolution.y - size.y/3;
		
		finalRect.width = size.x;
		finalRect.height = size.y;
		
		return finalRect;
	}
}
