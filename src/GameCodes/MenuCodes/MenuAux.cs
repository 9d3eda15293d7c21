/*
 * Sets up a menu with a fixed background, names its object, and adds one arrow that shines once at
 * (300,500).
 */
using UnityEngine;

public class MenuAux : BaseMenu
{
	public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
	{
		base.Init( "UI/Textures/BG/Menu_Principal_BG_2", touchManager, menuManager );
		
		gameObject.name = "MenuInicio";
		
		AddDecorativeElement( new Vector2(300,500), "Shinning", "UI/Textures/ShootArrows/long", null, DecorativeElements.ShinningOnce, 0);
		
	}
}
