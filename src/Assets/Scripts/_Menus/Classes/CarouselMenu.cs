/*
 * Holds a row of Slider objects that page horizontally one item at a time, tracking the current
 * index and the item count. Each frame Update routes taps and slides to CheckInput, then lets
 * every slider update its own animation. A tap in the left or right band of the screen, or a swipe
 * longer than 100 pixels, changes the index by one. All sliders are then told to shift by the same
 * step, and the arrows are updated for the first and last index. Sliders learn their slot from
 * m_itemCount when they are added, so the order of adding fixes their order.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
public class CarouselMenu :MonoBehaviour
{
    #region ATRIBUTOS Y PROPIEDADES
    protected Dictionary<string, GameObject> m_sliders = new Dictionary<string, GameObject>();
    protected GUITexture m_backgroundImage;
    private GameObject m_background;

    private string m_backgroundName;
    private string m_name;

    /// <summary>
    /// Zero-based index of the item in view; moves are clamped to 0 through m_itemCount - 1.
    /// </summary>
    protected int m_currentItemPos;
    /// <summary>
    /// Incremented by RegisterSlider and CreateSliders, and passed to each new slider before the
    /// increment, which makes it that slider's slot index.
    /// </summary>
    protected int m_itemCount;
    private string m_sliderBackgroundName;
    private Texture2D m_sliderBackground;
    private Vector2 m_sliderBackgroundSize;
    private float m_separation;
    /// <summary>
    /// Distance between slides as a fraction of screen width. For example, a 512-pixel slider
    /// background plus a 64-pixel gap on a 640-pixel screen gives 0.8 + 0.1 = 0.9.
    /// </summary>
    protected float m_displacement;
    private InputInterface.SlideInfo m_lastSlideInfo;
    /// <summary>
    /// Static readonly, so it is taken from Screen.width once, when the type is first initialised.
    /// </summary>
    private static readonly float m_minSlideDistance = Screen.width * 0.00001f;
    private InputInterface m_touchManager;

    private GameObject m_buttonNext;
    private GameObject m_buttonPrev;
    private GUITexture m_buttonNextTexture;
    private GUITexture m_buttonPrevTexture;

    /// <summary>
    /// Loads the slider background through Resources.Load to size the slide spacing, then attaches
    /// itself under parent and creates the arrow buttons.
    /// </summary>
    public void Init(GameObject parent, InputInterface touchManager, string name, string backgroundName, string sliderBackground)
    {
        m_name = name;
        gameObject.name = name;
        m_touchManager = touchManager;
        this.m_backgroundName = backgroundName;
        this.m_sliderBackgroundName = sliderBackground;
        this.m_sliderBackground = (Texture2D)Resources.Load(sliderBackground);
        this.m_sliderBackgroundSize = new Vector2(m_sliderBackground.width, m_sliderBackground.height);
        // The gap between slides is 10% of screen width, for example 64 pixels on a 640-pixel
        // screen.
        m_separation = Screen.width * 0.1f;

        this.m_displacement = this.m_sliderBackgroundSize.x / Screen.width + this.m_separation / Screen.width;

        transform.parent = parent.transform;
        CreateArrows();
    }

    // Inicializa el carrusel sin ningún tipo de fondo para los sliders
    public void InitNoSliderBackground(GameObject parent, InputInterface touchManager, string name)
    {
        // Variant with no slider background. Here m_displacement is set to the screen width in
        // pixels rather than to a fraction.
        m_name = name;
        gameObject.name = name;
        m_touchManager = touchManager;
        this.m_displacement = Screen.width;
        this.m_backgroundName = "";
        this.m_sliderBackgroundName = "";
        transform.parent = parent.transform;
        m_separation = Screen.width * 0.1f;
        CreateArrows();
    }

    /// <summary>
    /// The arrows are OneImage objects parented to the carousel. Their "MainTexture" children are
    /// cached so they can be shown or hidden by toggling the texture alone. They are not registered
    /// as menu buttons.
    /// </summary>
    private void CreateArrows()
    {
        m_buttonNext = new GameObject();
        m_buttonNext.name = "BUTTON NEXT";
        m_buttonNext.transform.localScale = Vector3.zero;
        m_buttonNext.AddComponent<OneImage>().InitOneImage(new Vector2(504, 404), "NEXT", "UI/Textures/Botones/FlechaDer");
        m_buttonNext.transform.parent = this.gameObject.transform;

        m_buttonPrev = new GameObject();
        m_buttonPrev.name = "BUTTON PREV";
        m_buttonPrev.transform.localScale = Vector3.zero;
        m_buttonPrev.AddComponent<OneImage>().InitOneImage(new Vector2(-12, 404), "PREV", "UI/Textures/Botones/FlechaIzq");
        m_buttonPrev.transform.parent = this.gameObject.transform;

        m_buttonNextTexture = m_buttonNext.transform.Find("MainTexture").GetComponent<GUITexture>();
        m_buttonPrevTexture = m_buttonPrev.transform.Find("MainTexture").GetComponent<GUITexture>();

        // The carousel starts at item 0, so there is nothing to go back to yet.
        HideLeftArrow();
    }

    private void HideLeftArrow()
    {
        m_buttonPrevTexture.enabled = false;
    }
    private void ShowLeftArrow()
    {
        m_buttonPrevTexture.enabled = true;
    }
    private void HideRightArrow()
    {
        m_buttonNextTexture.enabled = false;
    }
    private void ShowRightArrow()
    {
        m_buttonNextTexture.enabled = true;
    }

    /// <summary>
    /// Only Slide and Tap gestures reach CheckInput; None and Sliding do nothing here. Slider
    /// animation still advances on every frame, whatever the gesture.
    /// </summary>
    private void Update()
    {
        switch (m_touchManager.GetGestureType())
        {
            case InputInterface.GestureType.None:
                {
                    // No se hace nada
                    break;
                }

            case InputInterface.GestureType.Sliding:
                {
                    break;
                }

            case InputInterface.GestureType.Slide:
                {
                    CheckInput(m_touchManager.GetCurrentPosition());
                    break;
                }

            case InputInterface.GestureType.Tap:
                {
                    CheckInput(m_touchManager.GetCurrentPosition());
                    break;
                }
        }
        UpdateSlides();
    }

    /// <summary>
    /// Converts a pixel offset into a fraction of screen width for each slider, for example a
    /// 160-pixel drag on a 640-pixel screen becomes 0.25.
    /// </summary>
    protected void UpdateSlidersPosition(float widthDisplacement)
    {
        foreach (KeyValuePair<string, GameObject> entry in m_sliders)
        {
            entry.Value.GetComponent<Slider>().UpdatePosition(widthDisplacement / Screen.width);
        }
    }

    /// <summary>
    /// Refreshes the arrows for the new index first, then moves every slider by the same signed
    /// step: -1 moves forward and 1 moves back.
    /// </summary>
    protected void SetSlidersNewPosition(int move)
    {
        CheckIfArrowsVisible();
        Debug.Log("CURRENT POS : " + m_currentItemPos);
        foreach (KeyValuePair<string, GameObject> entry in m_sliders)
        {
            entry.Value.GetComponent<Slider>().SetNewPosition(move);
        }
    }

    /// <summary>
    /// The first index hides the left arrow and the last index hides the right one; any other index
    /// shows both. The first-index check runs first.
    /// </summary>
    private void CheckIfArrowsVisible()
    {
        if (m_currentItemPos == 0)
        {
            HideLeftArrow();
            ShowRightArrow();
            return;
        }
        if (m_currentItemPos == m_itemCount - 1)
        {
            HideRightArrow();
            ShowLeftArrow();
            return;
        }
        ShowLeftArrow();
        ShowRightArrow();
    }
    #endregion

    /// <summary>
    /// The position is read again from the touch manager, and the touchPoint argument is not used.
    /// </summary>
    protected void CheckInput(Vector2 touchPoint)
    {
        InputInterface.GestureType type = m_touchManager.GetGestureType();

        if (type != InputInterface.GestureType.Tap && type != InputInterface.GestureType.Slide) return;

        Vector2 touchedPoint = new Vector2(0, 0);
        // --- Tap COMPONENT ---

        if (type == InputInterface.GestureType.Tap)
        {
            touchedPoint = m_touchManager.GetCurrentPosition();
        }
        // --- Slide COMPONENT ---
        else if (type == InputInterface.GestureType.Slide)
        {
            InputInterface.SlideInfo info = m_touchManager.GetSlideInfo();

            // Only swipes longer than 100 pixels page the carousel. A rightward swipe (start x
            // below end x) goes back; any other direction goes forward.
            if (Vector2.Distance(info.initSlide, info.endSlide) > 100)
            {
                if (info.initSlide.x < info.endSlide.x)
                {
                    MoveSlidersBackward();

                }
                else
                {
                    MoveSlidersForward();
                }
            }
            // Slides always return here, so the tap-zone test below only applies to taps.
            touchedPoint = info.endSlide;
            return;
        }
        // Taps count only in the middle band of the screen height, 30% to 70%; that is 288 to 672
        // on a 960-pixel screen.
        if (touchedPoint.y > Screen.height*0.7f || touchedPoint.y < Screen.height*0.3f) return;

        // On a 640-pixel-wide screen, x below 224 goes back and x above 416 goes forward; taps in
        // between do nothing.
        if (touchedPoint.x < Screen.width*0.35f)
        {
            MoveSlidersBackward();

        }
        if (touchedPoint.x > Screen.width*0.65f)
        {
            MoveSlidersForward();
        }
    }

    /// <summary>
    /// Drags every slider by the current horizontal slide offset without changing the index.
    /// </summary>
    protected void Sliding()
    {
        m_lastSlideInfo = m_touchManager.GetSlideInfo();
        float widthDisplacement = m_lastSlideInfo.endSlide.x - m_lastSlideInfo.initSlide.x;
        UpdateSlidersPosition(widthDisplacement);
    }
    protected void UpdateSlides()
    {
        foreach (KeyValuePair<string, GameObject> entry in m_sliders)
        {
            entry.Value.GetComponent<Slider>().Update();
        }
    }
    /// <summary>
    /// A slide longer than m_minSlideDistance pages in the direction opposite to the drag. A
    /// shorter one re-applies the current position with a step of 0.
    /// </summary>
    protected void Slide()
    {
        m_lastSlideInfo = m_touchManager.GetSlideInfo();
        float widthDisplacement = m_lastSlideInfo.endSlide.x - m_lastSlideInfo.initSlide.x;
        if (Mathf.Abs(widthDisplacement) > m_minSlideDistance)
        {
            if (widthDisplacement < 0)
            {
                MoveSlidersForward();
            }
            else if (widthDisplacement > 0)
            {
                MoveSlidersBackward();
            }
        }
        else
        {
            SetSlidersNewPosition(0);
        }
    }

    /// <summary>
    /// The bounds check comes first, so with no sliders First() is never called. The move is
    /// refused unless the first slider's x is a whole number.
    /// </summary>
    private void MoveSlidersForward()
    {
        if (m_currentItemPos < m_itemCount - 1)
        {
            // A position of 3.0 gives 0 and the move proceeds; a position of 2.4 gives 0.4 and the
            // call returns without changing the index.
            float pos = (float)(m_sliders.First().Value.transform.position.x) % 1;
            if (pos != 0) { return; }
            m_currentItemPos++;

            SetSlidersNewPosition(-1);

        }
    }

    /// <summary>
    /// Mirror of MoveSlidersForward: it is bounded at index 0 and shifts the sliders by +1.
    /// </summary>
    private void MoveSlidersBackward()
    {
        if (m_currentItemPos > 0)
        {
            float pos = (float)(m_sliders.First().Value.transform.position.x) % 1;
            if (pos != 0) { return; }
            m_currentItemPos--;

            SetSlidersNewPosition(1);

        }
    }

    /// <summary>
    /// The current m_itemCount is passed in before RegisterSlider increments it, which gives the
    /// slide its slot index.
    /// </summary>
    public void AddHelpSlider(float yPosition, GameObject carouselParent, string slideName, Vector2 imagePosition, string imageName, Rect textPosition, int textId, int titleText, Rect secondText, int secondTextId)
    {
        GameObject sliderObject = new GameObject();
        sliderObject.name = "new slider";
        sliderObject.AddComponent<HelpSlider>().Init(yPosition, carouselParent, slideName, imagePosition, imageName, textPosition, textId, titleText, m_itemCount, secondText, secondTextId);

        RegisterSlider(sliderObject);
    }
    public void AddScoresSlider(float yPosition, GameObject carouselParent, string rackBackgroundImage)
    {
        GameObject sliderObject = new GameObject();
        sliderObject.AddComponent<ScoresSlider>().Init(yPosition, carouselParent, rackBackgroundImage, m_itemCount);
        RegisterSlider(sliderObject);
    }

    public void AddPlayerSlider(MenuMostrarJugadores menu, float yPosition, GameObject carouselParent, int playerId, bool lockedMode = false)
    {
        GameObject sliderObject = new GameObject();
        sliderObject.AddComponent<PlayerSlider>().Init(yPosition, carouselParent, m_itemCount, playerId, lockedMode, menu);
        RegisterSlider(sliderObject);
    }

    /// <summary>
    /// Keys sliders by the name they report; a repeated name makes Dictionary.Add throw before the
    /// count is incremented.
    /// </summary>
    public void RegisterSlider(GameObject slider)
    {
        slider.gameObject.transform.parent = gameObject.transform;
        m_sliders.Add(slider.GetComponent<Slider>().GetName(), slider);
        m_itemCount++;
    }

    /// <summary>
    /// Runs once before this component's first Update. Every slider added by then gets the final
    /// total for its footer number.
    /// </summary>
    public void Start()
    {

        foreach (KeyValuePair<string, GameObject> entry in m_sliders)
        {
            entry.Value.GetComponent<Slider>().AddFooterNumber(m_itemCount);
        }
    }

    /// <summary>
    /// Creates six sliders directly, keyed by index string and not parented.
    /// </summary>
    private void CreateSliders()
    {
        for (int i = 0; i < 6; i++)
        {
            GameObject sliderObject = new GameObject();
            // X is the screen centre plus a fixed step per index; for example 320 + 0.9 × 640 × 2
            // = 1472 for the third slider.
            sliderObject.AddComponent<Slider>().Init(new Vector2(Screen.width / 2f + this.m_displacement * Screen.width * m_itemCount, 450), "slider_" + m_itemCount, m_sliderBackgroundName);
            m_sliders.Add(m_itemCount.ToString(), sliderObject);
            m_itemCount++;
        }
    }

    public string GetSlideBackgroundName()
    {
        return this.m_sliderBackgroundName;
    }


    /// <summary>
    /// Adds to the current index and moves all sliders by the opposite step. For example, 2 sets
    /// the index to 2 and calls SetNewPosition(-2).
    /// </summary>
    public void SetInitialPosition(int initialPos)
    {
        m_currentItemPos += initialPos;
        SetSlidersNewPosition(initialPos * -1);
    }
}
