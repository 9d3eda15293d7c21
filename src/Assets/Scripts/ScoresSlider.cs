/*
 * Builds a fixed scores legend page in the carousel. Init runs the base slider setup with
 * localized title 8 and adds the headings. It then adds five racks, whose score patterns hold one
 * to five leading 1 entries, followed by five bonus values with their logos. Finally it resets the
 * slide state to idle.
 */
using UnityEngine;

/** @file ScoresSlider.cs
 *  @brief Manages scores slider instantiation and handling.
 */

/**
 *	@brief Slider that defines a scores slider.
*/
public class ScoresSlider : Slider {
	
	private string m_rackBackgroundImage;
	protected Rect m_footerPos;
	
	/**
     * Init SCORE slider.
     * @param yPosition: Y position of the title.
     * @param caorouselParent : Game object which contain this slider.
	 * @param rackBackroundImage : Ranking background image name
	 * @param sliderNumber : Number of the slider
     */
	public void Init (    
		float yPosition,
		GameObject carouselParent,
		string rackBackgroundImage,
		int sliderNumber		
    ){
		m_rackBackgroundImage = rackBackgroundImage;
		//Init slider
		InitSlider(yPosition, carouselParent, LocalizationManager.GetTextById(8), sliderNumber);
		
		// Captured after InitSlider, which sets world x to sliderNumber, so slides start from this
		// page's own position.
		m_initPosition = new Vector2(transform.position.x, transform.position.y);
		
		//Titulo del slider
		m_footerPos = new Rect(348.0f, 564.0f, 135.0f, 56.0f);
		AddTitle(new Rect(16, 11, 292, 56), Color.white);
		
		AddTextParagraphTranslated(new Rect(32, 77, 162, 36), 21, "racks", TextAlignment.Left);
		AddTextParagraphTranslated(new Rect(329, 77, 150, 36), 22, "bonus", TextAlignment.Left);

		// Rank n's pattern has its first n of five entries set to 1, e.g. rank 3 is 1,1,1,0,0.
		sbyte [] RANK1_SCORES = new sbyte [5] { 1, 0, 0, 0, 0 };
		sbyte [] RANK2_SCORES = new sbyte [5] { 1, 1, 0, 0, 0 };
		sbyte [] RANK3_SCORES = new sbyte [5] { 1, 1, 1, 0, 0 };
		sbyte [] RANK4_SCORES = new sbyte [5] { 1, 1, 1, 1, 0 };
		sbyte [] RANK5_SCORES = new sbyte [5] { 1, 1, 1, 1, 1 };
	
		
		// Each rack gets the main texture's inset with x and y replaced by the world position
		// scaled to base-resolution pixels, e.g. world x 2 gives twice BaseScreenRes.x.
		Rect parentBounds = gameObject.transform.Find("MainTexture").GetComponent<GUITexture>().pixelInset;

		parentBounds.x = gameObject.transform.position.x * Blackboard.BaseScreenRes.x;
		parentBounds.y = gameObject.transform.position.y * Blackboard.BaseScreenRes.y;
		transform.Find("MainTexture").GetComponent<GUITexture>().transform.localPosition = new Vector3(0,0,-1); 
		AddRack(new Vector2(29, 121), parentBounds, RANK1_SCORES, m_rackBackgroundImage, 1);
		AddRack(new Vector2(29, 212), parentBounds, RANK2_SCORES, m_rackBackgroundImage, 2);
		AddRack(new Vector2(29, 303), parentBounds, RANK3_SCORES, m_rackBackgroundImage, 3);
		AddRack(new Vector2(29, 393), parentBounds, RANK4_SCORES, m_rackBackgroundImage, 4);
		AddRack(new Vector2(29, 484), parentBounds, RANK5_SCORES, m_rackBackgroundImage, 5);

		// The bonus values are literal text, not localized, listed in the same row order as the
		// logos below.
		AddTextParagraph(new Rect(407, 118, 63, 50), "+10", "logo1", TextAlignment.Left, false);		
		AddTextParagraph(new Rect(407, 209, 63, 50), "+2", "logo2", TextAlignment.Left, false);		
		AddTextParagraph(new Rect(407, 299, 63, 50), "+30", "logo3", TextAlignment.Left, false);		
		AddTextParagraph(new Rect(407, 390, 63, 50), "+4", "logo4", TextAlignment.Left, false);		
		AddTextParagraph(new Rect(407, 481, 63, 50), "+50", "logo5", TextAlignment.Left, false);	
	
		AddImage(new Vector2(324, 122), "UI/Textures/Logos/bonus_estela");
		AddImage(new Vector2(324, 210), "UI/Textures/Logos/bonus_rack");
		AddImage(new Vector2(324, 298), "UI/Textures/Logos/bonus_color");
		AddImage(new Vector2(324, 385), "UI/Textures/Logos/bonus_tiempo");
		AddImage(new Vector2(342, 466), "UI/Textures/Logos/bonus_habilidad");
	
		//Propiedades del slider
		m_transitionTime = 0.0f;
		// Repeats InitSlider's reset so the page starts idle with no transition time.
		m_isMoving = false;
		m_state = SliderState.Iddle;
	}
	
	/**
     * Add footer number.
     */
	public override void AddFooterNumber(int itemNumber){
		AddTextParagraph(m_footerPos, (m_sliderNumber+1).ToString() + "/ " + itemNumber.ToString(), "Footer_Number", TextAlignment.Center, false);		
	}
}
