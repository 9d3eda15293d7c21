/*
 * Builds a five-page help screen as a horizontal carousel that the Next and Prev buttons scroll
 * one page at a time. Start frees loaded textures and then creates the background, the back
 * button, the arrows and each page with its image and localized texts. All pages are parented
 * under one carousel object. The arrow handlers only change the target offset m_offx. Update then
 * eases the carousel's x position toward that target each frame and calls ManualUpdate afterwards.
 */
using UnityEngine;

public class MenuAyudaNew : BaseScreen 
{
	/// <summary>
	/// Target carousel x offset. Each Next press lowers it by 1 and each Prev press raises it by 1,
	/// so it stays a whole number from 0 (first page) to -4 (fifth page).
	/// </summary>
	private float m_offx;
    
    GameObject next;
    GameObject prev;

	/// <summary>
	/// Current carousel position. Only x changes, and it moves toward m_offx in Update.
	/// </summary>
	private Vector3 m_act = Vector3.zero;
	
	/// <summary>
	/// Parent of every page. Moving this one object scrolls all five pages together.
	/// </summary>
	GameObject carrusel;
	
	// Use this for initialization
	void Start () 
	{		
		// Releases previously loaded textures before this screen loads its own through addElement.
		TextureLibrary.FreeTextures();		
		
		m_backButtonScreen = "MenuOpcionesNew";

        // CARROUSEL - Contiene las paginas
        carrusel = new GameObject("Carrusel");
        // Parenting the carousel to the screen object keeps it in this screen's hierarchy.
        carrusel.transform.parent = this.gameObject.transform;			    
        
        // BACKGROUND
		addElement("Background", "UI/Textures/BG/bgX", new Vector3(0.5f,0.5f,-10), Anchor.center, null, true );
        
        // ATRAS
        var arrow = addElement("Atras", "UI/Textures/Botones/btnVolver", new Vector3(0.1f,0.92f,-8), Anchor.center, null, false );
        // Goes to the same screen that m_backButtonScreen names above.
        arrow.AddComponent<ButtonControl>().OnEvent = delegate(object _param) { RootControl.changeScreen("MenuOpcionesNew");  };

        // SIGUIENTE
        next = addElement("Next", "UI/Textures/Botones/FlechaDer", new Vector3(0.9f,0.45f,20), Anchor.center, null, false );
        // Moving forward: at offset -4 the last page is reached, so Next hides itself. Prev is
        // always shown again because the screen has left page 1. The == test is exact because
        // m_offx only ever changes by whole steps of 1.
        next.AddComponent<ButtonControl>().OnEvent = delegate(object _param) { m_offx -= 1; if(m_offx == -4) next.SetActive(false); prev.SetActive(true); };  
        
        // ANTERIOR
        prev = addElement("Prev", "UI/Textures/Botones/FlechaIzq", new Vector3(0.1f,0.45f,20), Anchor.center, null, false );
        // Mirror of Next: at offset 0, the first page, Prev hides itself and Next is shown again.
        prev.AddComponent<ButtonControl>().OnEvent = delegate(object _param) { m_offx += 1; if(m_offx == 0) prev.SetActive(false); next.SetActive(true);  };
        // The screen opens on page 1, where going back is impossible.
        prev.SetActive(false);

		//////////
		// AYUDA 1:
        //////////
        var pag1 = addElement("Page1", "UI/Textures/Varios/base", new Vector3(0.5f,0.5f,-9), Anchor.center, carrusel.transform, false );
        
        // Image
		var lastImage = addElement("PageImage", "UI/Textures/Ayuda/Ayuda1", new Vector3(0.02f,-0.2f,0.0f), Anchor.center, pag1.transform, false );
        
        // Texto titular
        addText("PageTitle", LocalizationManager.GetTextById(46), new Rect(0,0.45f,0.52f,0.0447f), TextAlignment.Center, false, Blackboard.colorBlueTimeInGame , TextElement.FontSize.Big, pag1.transform);
        
		// Texto explicativo
        addText("PageBody", LocalizationManager.GetTextById(47), new Rect(-0.4f,0.36f,0.7f,0.0447f), TextAlignment.Left, false, Color.white, TextElement.FontSize.Small, pag1.transform);
        
        //////////
        // AYUDA 2:
        //////////
        var pag2 = addElement("Page2", "UI/Textures/Varios/base", new Vector3(1.5f,0.5f,-9), Anchor.center, carrusel.transform, false );
        
        // Image
		addElement("PageImage", "UI/Textures/Ayuda/Ayuda2", new Vector3(0.02f,0.0f,0.0f), Anchor.center, pag2.transform, false );
        
        // Texto titular
        addText("PageTitle", LocalizationManager.GetTextById(48), new Rect(0,0.45f,0.52f,0.0447f), TextAlignment.Center, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Big, pag2.transform);
        
        // Texto explicativo
        addText("PageBody", LocalizationManager.GetTextById(49), new Rect(-0.4f,0.36f,0.7f,0.0447f), TextAlignment.Left, false, Color.white, TextElement.FontSize.Small, pag2.transform);

		// Texto Bonus
        addText("PageBody2", LocalizationManager.GetTextById(83), new Rect(-0.4f,-0.24f,0.65f,0.0447f), TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Small, pag2.transform);
        
        //////////
        // AYUDA 3:
        //////////
        var pag3 = addElement("Page3", "UI/Textures/Varios/base", new Vector3(2.5f,0.5f,-9), Anchor.center, carrusel.transform, false );
        
		// Image
		addElement("PageImage", "UI/Textures/Ayuda/Ayuda3", new Vector3(0.06f,-0.03f,0.0f), Anchor.center, pag3.transform, false );
        
        // Texto titular
        addText("PageTitle", LocalizationManager.GetTextById(50), new Rect(0,0.45f,0.52f,0.0447f), TextAlignment.Center, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Big, pag3.transform);
        
        // Texto explicativo
        addText("PageBody", LocalizationManager.GetTextById(51), new Rect(-0.4f,0.36f,0.7f,0.0447f), TextAlignment.Left, false, Color.white, TextElement.FontSize.Small, pag3.transform);

		// Texto Bonus
        addText("PageBody2", LocalizationManager.GetTextById(85), new Rect(-0.4f,-0.32f,0.65f,0.0447f), TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Small, pag3.transform);        
        
        //////////
        // AYUDA 4:
        //////////
        var pag4 = addElement("Page4", "UI/Textures/Varios/base", new Vector3(3.5f,0.5f,-9), Anchor.center, carrusel.transform, false );

		// Image
		addElement("PageImage", "UI/Textures/Ayuda/Ayuda4", new Vector3(0.0f,0.05f,0.0f), Anchor.center, pag4.transform, false );
        
        // Texto titular
        addText("PageTitle", LocalizationManager.GetTextById(52), new Rect(0,0.45f,0.52f,0.0447f), TextAlignment.Center, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Big, pag4.transform);
        
        // Texto explicativo
        addText("PageBody", LocalizationManager.GetTextById(53), new Rect(-0.4f,0.36f,0.7f,0.0447f), TextAlignment.Left, false, Color.white, TextElement.FontSize.Small, pag4.transform);
        
		// Texto Bonus
        addText("PageBody2", LocalizationManager.GetTextById(86), new Rect(-0.4f,-0.158f,0.7f,0.0447f), TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Small, pag4.transform);        
        
        //////////
        // AYUDA 5:
        //////////
        var pag5 = addElement("Page5", "UI/Textures/Varios/base", new Vector3(4.5f,0.5f,-9), Anchor.center, carrusel.transform, false );

		// Image
		addElement("PageImage", "UI/Textures/Ayuda/Ayuda5", new Vector3(0.0f,0.05f,0.0f), Anchor.center, pag5.transform, false );
        
        // Texto titular
        addText("PageTitle", LocalizationManager.GetTextById(54), new Rect(0,0.45f,0.52f,0.0447f), TextAlignment.Center, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Big, pag5.transform);
        
        // Texto explicativo
        addText("PageBody", LocalizationManager.GetTextById(55), new Rect(-0.4f,0.36f,0.7f,0.0447f), TextAlignment.Left, false, Color.white, TextElement.FontSize.Small, pag5.transform);

		// Texto Bonus
        addText("PageBody2", LocalizationManager.GetTextById(84), new Rect(-0.4f,-0.18f,0.7f,0.0447f), TextAlignment.Left, false, Blackboard.colorBlueTimeInGame, TextElement.FontSize.Small, pag5.transform);        
        
        // TITULO
		addText("Title", LocalizationManager.GetTextById(9), new Rect(0.5f,0.935f,0.52f,0.0447f), TextAlignment.Center, true );

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Moves toward the target at 4 units per second, independent of frame rate. For example,
		// pressing Next on page 1 sets the target to -1. At 60 fps each frame steps about 0.067,
		// so the slide takes about 15 frames, or a quarter of a second.
		if(m_act.x < m_offx)
		{
			m_act.x += 4.0f * Time.deltaTime;
			
			// Clamping stops the last step from overshooting the target, which would otherwise
			// make the carousel oscillate around it.
			if(m_act.x > m_offx) m_act.x = m_offx;
		}
		else if(m_act.x > m_offx)
		{
			m_act.x -= 4.0f * Time.deltaTime;
			
			if(m_act.x < m_offx) m_act.x = m_offx;
		}
		
		// Writes the world position, so the carousel's y and z stay 0 while x follows m_act.
		carrusel.transform.position = m_act;
		
		// Runs after the carousel has moved, so ManualUpdate works with this frame's position.
		ManualUpdate();
	}
}
