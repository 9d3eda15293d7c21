/*
 * Builds the in-game options menu on BaseMenu using pixel-style coordinates. It adds a MENU back
 * button, the logo and a title, then three BtnX buttons (BACKTOGAME, IDIOMA, SONIDO), each with an
 * icon and a label placed over it. Each button must exist before its offset is read, because the
 * lookup finds it by its GUI_-prefixed child name.
 */
using UnityEngine;


public class MenuOpcionesInGame : BaseMenu
{
    
  //Methods
  //****************************************************************************************************
  public void Init(string _name, InputInterface touchManager, MenuManager menuManager)
  {
    base.Init("UI/Textures/BG/bgX", touchManager, menuManager);
    gameObject.name = "MenuOpcionesInGame";

    AddButtonOneImage(new Vector2(25, 27), "MENU", "UI/Textures/Botones/btnVolver");
    AddDecorativeElement(new Vector2(137, 157), "Logo", "UI/Textures/Varios/logo");
    AddTextParagraph(new Rect(131, 70, 377, 43), LocalizationManager.GetTextById(118), "Title", TextAlignment.Center, true);
    AddButtonOneImage(new Vector2(75, 396), "BACKTOGAME", "UI/Textures/Botones/BtnX");
    // Half of the button's ratio offset shifts the icon and label vertically and sideways so they
    // line up with the button; the same pattern repeats for IDIOMA and SONIDO.
    Vector2 vDelta_1 = transform.Find("GUI_BACKTOGAME").GetComponent<GuiElement>().GetRatioOffset();
    vDelta_1.y /= 2;
    AddDecorativeElement(new Vector2(120 + vDelta_1.x, 434 - vDelta_1.y), "IconoVolverAJuego", "UI/Textures/Iconos/volverjuego");
    AddTextParagraph(new Rect(146, 463 - vDelta_1.y, 360, 45), LocalizationManager.GetTextById(99), "AyudaBotonText", TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big);
    AddButtonOneImage(new Vector2(75, 551), "IDIOMA", "UI/Textures/Botones/BtnX");
    Vector2 vDelta_3 = transform.Find("GUI_IDIOMA").GetComponent<GuiElement>().GetRatioOffset();
    vDelta_3.y /= 2;
    AddDecorativeElement(new Vector2(120 + vDelta_3.x, 595 - vDelta_3.y), "IconoIdioma", "UI/Textures/Iconos/IcoIdioma");
    AddTextParagraph(new Rect(186, 617 - vDelta_3.y, 260, 45), LocalizationManager.GetTextById(10), "AyudaBotonText", TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big);

    AddButtonOneImage(new Vector2(75, 705), "SONIDO", "UI/Textures/Botones/BtnX");
    Vector2 vDelta_4 = transform.Find("GUI_SONIDO").GetComponent<GuiElement>().GetRatioOffset();
    vDelta_4.y /= 2;
    AddDecorativeElement(new Vector2(116 + vDelta_4.x, 749 - vDelta_4.y), "IconoSonido", "UI/Textures/Iconos/IcoSonido");
    AddTextParagraph(new Rect(186, 773 - vDelta_4.y, 260, 75), LocalizationManager.GetTextById(32), "AyudaBotonText", TextAlignment.Center, false, Blackboard.colorBlueButtonMenu, TextElement.FontSize.Big);

    // Runs after the logo exists and places the logo's MainTexture child at (0, 0, 1).
    gameObject.transform.Find("GUI_Logo").gameObject.transform.Find("MainTexture").GetComponent<GUITexture>().transform.position = new Vector3(0, 0, 1);
  }
}
