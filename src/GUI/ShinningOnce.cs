using UnityEngine;

/// <summary>
/// Clase similar a la clase Shinning. La diferencia esta en
/// que esta clase aparece y desaparece sin repetición.
/// </summary>
public class ShinningOnce : GuiElement
{
    protected GUITexture m_mainTexture;

    protected bool m_bottomEfect;

    protected Vector2 m_initialSize;

    protected float totalTime;

    /// <summary>
    /// tiempo de aparicion
    /// </summary>
    protected float m_appearTime;

    /// <summary>
    /// tiempo de desaparicion
    /// </summary>
    protected float m_disappearTime;

    /// <summary>
    /// tiempo entre aparicion i desaparicion
    /// </summary>
    protected float m_holdTime;

    /// <summary>
    /// color de la textura
    /// </summary>
    Color m_color;

    float x;

    /// <summary>
    /// variable para calcular la transparencia de la imagen
    /// </summary>
    float m_alpha;

    /// <summary>
    /// controla el tiempo en que está la imagen visible
    /// </summary>
    protected float m_curTime;

    public void Init( Vector2 position, string objectName, string imageName, float appearTime, float disappearTime, float holdTime )
    {
        base.InitHUD( position, objectName, imageName );

        m_mainTexture = m_mainTextureObj.GetComponent<GUITexture>();
        
        m_color = m_mainTexture.color;

        m_initialSize = new Vector2( m_mainTexture.pixelInset.width, m_mainTexture.pixelInset.height );

        m_appearTime = appearTime;

        m_disappearTime = disappearTime;

        totalTime = m_appearTime + m_disappearTime + holdTime;
		
		m_curTime = 0f;

        m_holdTime = holdTime;

        m_mainTexture = m_mainTextureObj.GetComponent<GUITexture>();

        m_curTime = 0.0f;

        Color l_color = m_mainTexture.color;

        l_color.a = 0.0f;

        m_mainTexture.color = l_color;
    }

    public void Update()
    {
        m_curTime += Time.deltaTime;

        if( m_curTime < m_appearTime )
        {
            m_alpha = m_curTime / m_appearTime;
        }
        else if( m_curTime > m_appearTime && m_curTime < ( m_appearTime + m_holdTime ))
        {
            m_alpha = 1.0f;
        }
        else if( m_curTime > m_appearTime && m_curTime < totalTime )
        {
            m_alpha = 1.0f - ((m_curTime - m_holdTime - m_appearTime) / m_disappearTime);
        }
        else if( m_curTime > totalTime )
        {
            m_alpha = 0f;

            Delete();
        }

        m_color.a = m_alpha;
        
        m_mainTexture.color = m_color;
    }

    //esta función nos elimina el poder aparecer y desaparecer i consecuentemente nos eliminará el propio objeto.        
    private void Delete()
    {
        m_curTime = 0f;
        Object.Destroy( gameObject );
    }
}
