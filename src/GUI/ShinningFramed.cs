/*
 * Adds a second GUI texture on top of the base Shinning setup. After the base initialisation, a
 * child game object gets a GUITexture loaded from the texture library under the given background
 * name and is scaled with SetScale. Update only defers to the base.
 */
using UnityEngine;

public class ShinningFramed : Shinning
{
    private GUITexture m_secondaryTexture;

    private GameObject m_secondaryTextureObj;

    private string m_backgroundImage;

    public void Init( Vector2 position, string objectName, string imageName, string backgroundImage )
    {
        base.Init( position, objectName, imageName ); 

        m_backgroundImage = backgroundImage;

        m_secondaryTextureObj = new GameObject();
        m_secondaryTextureObj.AddComponent<GUITexture>();
        m_secondaryTextureObj.name = "SecondaryTexture";                                       
        m_secondaryTextureObj.GetComponent<GUITexture>().texture = TextureLibrary.GetTexture( m_backgroundImage );
        m_secondaryTexture = m_secondaryTextureObj.GetComponent<GUITexture>();

        // Parenting makes the background texture follow this object's transform.
        m_secondaryTextureObj.transform.parent = transform;
        
        SetScale( m_secondaryTexture );
        
    }    
    
    void Update()
    {
        base.Update();
    }
}
