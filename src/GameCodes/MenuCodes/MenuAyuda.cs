/*
 * Builds the help menu. It frees textures, runs the base setup with a background, then adds a back
 * button and a localized title. After that it creates a carousel under this menu and fills it with
 * five help slides, each with its own image, text ids and layout values.
 */
using UnityEngine;

public class MenuAyuda : BaseMenu
{
	private GameObject 		m_carousel;
	private CarouselMenu	m_carouselScript;

	public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
	{
		// Called before base.Init so the library is emptied before this menu's own textures load.
		TextureLibrary.FreeTextures();
		
		base.Init( "UI/Textures/BG/bgX", touchManager, menuManager );
		
		gameObject.name = "MenuAyuda";
		
		AddButtonOneImage(new Vector2(25, 27), "ATRAS", "UI/Textures/Botones/btnVolver");    
		AddTextParagraph(new Rect(131,70,377,43), LocalizationManager.GetTextById(9),"Title",TextAlignment.Center,true);    
		
		m_carousel = new GameObject();
		// The carousel is attached to this menu's object and shares its touch manager.
		m_carousel.AddComponent<CarouselMenu>().InitNoSliderBackground(this.gameObject,m_touchManager,"HelpCarousel");
		
		m_carouselScript = m_carousel.GetComponent<CarouselMenu>();
		
		// All five slides pass 0.0f and m_carousel; they differ in name, position, texture, rects,
		// text ids and the final int, and only this first slide has an empty second rect and 0.
		m_carouselScript.AddHelpSlider( 
											0.0f, 
											m_carousel, 
											"Ayuda1", 
											new Vector2(80,417), 
											"UI/Textures/Ayuda/Ayuda1", 
											new Rect(100, 255, 439, 248),
											47, 46,
											new Rect(0, 0, 0, 0), 0);
			
		
		m_carouselScript.AddHelpSlider( 
										0.0f, 
										m_carousel, 
										"Ayuda2", 
										 new Vector2(155, 372), 
										"UI/Textures/Ayuda/Ayuda2", 
										new Rect(100, 245, 439, 248),
										49, 48,
										new Rect(104, 625, 430, 139), 83);
		
		m_carouselScript.AddHelpSlider( 
										0.0f, 
										m_carousel, 
										"Ayuda3", 
										new Vector2(229, 338), 
										"UI/Textures/Ayuda/Ayuda3", 
										new Rect(100, 247, 450, 248),
										51, 50, 
										new Rect(104, 683, 440, 90), 85);
				
		m_carouselScript.AddHelpSlider( 
										0.0f, 
										m_carousel, 
										"Ayuda4", 
										 new Vector2(113, 316), 
										"UI/Textures/Ayuda/Ayuda4", 
										new Rect(100, 247, 439, 248), 
										53, 52, 
										new Rect(104, 570, 440, 207), 86);
		
		m_carouselScript.AddHelpSlider( 
										0.0f, 
										m_carousel, 
										"Ayuda5", 
										new Vector2(117, 320), 
										"UI/Textures/Ayuda/Ayuda5", 
										new Rect(100, 222, 439, 248), 
										55, 54, 
										new Rect(104, 591, 440, 183), 84);
	}
}
