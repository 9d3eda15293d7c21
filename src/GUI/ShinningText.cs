/*
 * Fades a centred line of text in, holds it, fades it out and then destroys its own game object.
 * Init attaches a TextElement to this object, finds the child GUIText named text and an optional
 * Shadow_text, and stores the timings. Each Update advances the clock, works out one alpha from
 * the current phase and applies it to the main colour and, when present, the shadow colour.
 */
using UnityEngine;

public class ShinningText : GuiElement
{
    protected GUIText m_mainText;
    protected GUIText m_mainTextShadow;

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
    /// color del texto
    /// </summary>
    Color m_mainColor;

    Color m_shadowColor;

    float m_increaseStep;
    float m_decreaseStep;

    float x;

    float m_alpha;

    /// <summary>
    /// controla el tiempo en que está el texto visible
    /// </summary>
    protected float m_curTime;
    
    public void Init( Rect bounds, string text, float appearTime, float disappearTime, float holdTime, Color mainColor, Color shadowColor, TextElement.FontSize size = TextElement.FontSize.Auto, bool looping = false )
    {
        // Auto uses the TextElement overload that takes no size argument; any other value is
        // passed through.
        if( TextElement.FontSize.Auto == size )
        {
            gameObject.AddComponent<TextElement>().Init( text, bounds, Blackboard.BaseScreenRes, TextAlignment.Center, false, mainColor );
        }
        else
        {
            gameObject.AddComponent<TextElement>().Init( text, bounds, Blackboard.BaseScreenRes, TextAlignment.Center, false, mainColor, size );
        }

        m_appearTime = appearTime;

        m_disappearTime = disappearTime;

        m_holdTime = holdTime;

        m_mainColor = mainColor;
        
        m_shadowColor = shadowColor;

        totalTime = m_appearTime + m_disappearTime + holdTime;
		
		m_curTime = 0f;

        // A child named text must exist by this point, while the shadow child is optional.
        m_mainText = transform.Find("text").GetComponent<GUIText>();

        if( transform.Find("Shadow_text") )
        {
            m_mainTextShadow = transform.Find("Shadow_text").GetComponent<GUIText>();
            m_mainTextShadow.material.color = Color.black;
        }
        
        m_curTime = 0f;

        Color l_color = m_mainColor;

        l_color.a = 0;

        // The main text starts fully transparent, so the fade begins from zero before the first
        // Update.
        m_mainText.material.color = l_color;
    }

    public void Update()
    {
        Color l_color = m_mainColor;

        m_curTime += Time.deltaTime;

        // The phases run fade in, hold, fade out, then finished. When the clock lands exactly on a
        // boundary, no branch matches and the previous alpha is kept.
        if( m_curTime < m_appearTime )
        {
            m_alpha = m_curTime / m_appearTime;
        }
        else if( m_curTime > m_appearTime && m_curTime < ( m_appearTime + m_holdTime ))
        {
            m_alpha = 1f;
        }
        else if( m_curTime > m_appearTime && m_curTime < totalTime )
        {
            // For appear 1, hold 2 and disappear 1 (total 4), at 3.5 seconds alpha is 1 - (3.5 - 2
            // - 1) / 1 = 0.5.
            m_alpha = 1.0f - ((m_curTime - m_holdTime - m_appearTime) / m_disappearTime);
        }
        else if( m_curTime > totalTime )
        {
            m_alpha = 0f;

            // Destroy takes effect after this frame's updates, so the colours below are still
            // written once.
            Delete();            
        }
        
        l_color.a = m_alpha;
        
        m_mainText.material.color = l_color;

        Color l_colorShadow = m_shadowColor;

        l_colorShadow.a = m_alpha;

        if( m_mainTextShadow )
        {
            m_mainTextShadow.material.color = l_colorShadow;
        }        
    }

    //esta función nos elimina el poder aparecer y desaparecer i consecuentemente nos eliminará el propio objeto.        
    private void Delete()
    {
        m_curTime = 0f;
        Object.Destroy( gameObject );
    }
}
