/*
 * Builds a full-width background band behind a parent button and shows or hides a set of child
 * buttons together with it. Init must run first: it reads the parent's Button position and
 * MainTexture height, creates the band, and stores the menu that AddElement later registers each
 * child's action with. HideElements and ShowElements then toggle the band and every added object
 * at once.
 */
#region
using System.Collections.Generic;
using UnityEngine;
#endregion

public class ButtonGroup : GuiElement
{
    private Vector3 m_initialColor;
    private Vector3 m_activeColor;
    private string m_backgroundName;
    private GameObject m_backgroundImage;
    private string m_name;
    private GameObject m_parent;
    private Vector2 m_parentPosition;
    private BaseMenu m_parentMenu;
    private List<GameObject> m_objects = new List<GameObject>();

    #region Interface methods
    /// <summary>
    /// The band is as wide as the screen and twice the parent texture's height, starting half a
    /// height below the parent's centre; e.g. parent y 0.5, Screen.height 480 and height 60 give an
    /// inset y of 210 and a height of 120.
    /// </summary>
    public void Init(BaseMenu parentMenu, string _name, GameObject parent, string backgroundName)
    {
        m_parentMenu = parentMenu;
        m_name = _name;
        m_parent = parent;
        m_parentPosition = (m_parent.GetComponent<Button>()).GetOriginalPosition();
        m_imageName = backgroundName;
        CreateMainTexture(_name);
        gameObject.name = "GUI_Group_" + _name;
        m_transformedPosition.x = m_parentPosition.x;
        m_transformedPosition.y = m_parentPosition.y;

        // Placing the object at the origin makes the pixel position zero, so the band's screen
        // place comes only from the pixel inset.
        transform.position = new Vector3(0.0f, 0.0f, 0.0f);
        m_pixelPosition = new Vector2(transform.position.x * Screen.width, transform.position.y * Screen.height);

        float height = parent.transform.FindChild("MainTexture").GetComponent<GUITexture>().pixelInset.height;

        Rect pixInset = new Rect();
        pixInset.x = 0;
        pixInset.y = parent.transform.position.y * Screen.height - (height * 0.5f);

        pixInset.width = Screen.width;
        pixInset.height = height * 2.0f;
        m_mainTextureObj.guiTexture.pixelInset = pixInset;
        // With a zero scale the GUITexture's size is taken from the pixel inset alone.
        m_mainTextureObj.transform.localScale = Vector3.zero;
    }


    /// <summary>
    /// newObject must carry a Button component, since its action is the key it is registered under
    /// in the parent menu.
    /// </summary>
    public void AddElement(GameObject parent, GameObject newObject)
    {
        m_objects.Add(newObject);
        newObject.transform.parent = parent.transform;
        m_parentMenu.RegisterButton(newObject.GetComponent<Button>().GetAction(), newObject);
    }


    /// <summary>
    /// Deactivation is recursive, so each object's children are hidden with it.
    /// </summary>
    public void HideElements()
    {
        m_mainTextureObj.gameObject.SetActiveRecursively(false);
        foreach (GameObject go in m_objects)
        {
            go.gameObject.SetActiveRecursively(false);
        }
    }


    public void ShowElements()
    {
        m_mainTextureObj.gameObject.SetActiveRecursively(true);
        foreach (GameObject go in m_objects)
        {
            go.gameObject.SetActiveRecursively(true);
        }
    }
    #endregion
}
