/*
 * Runs the shot-power meter on the HUD: touch input raises a power value, which decays every frame
 * and is drawn as the height of a bar, against upper, lower and perfect markers taken from the
 * active character's data. Init builds the bar textures and must come before any other call.
 * LockBar freezes the bar and grades its height against the markers, and AddScored/AddFailed move
 * the lower marker up with a streak of scored shots. All positions are given for a base resolution
 * and scaled by Screen.height/BaseScreenRes.y.
 */
using UnityEngine;
public class PowerBar : MonoBehaviour {

    public enum PowerResult {
        Down,
        Ok,
        Perfect,
        Up,
        None
    };

    public void Init(HUD hud) {

        m_HUD = hud;

        PlayersInfo.CharacterData characterData;
        if (Court.GetGameMode() == Game.GameMode.Valbeza)
        {
            // The Valbeza mode reads its own character table; both branches need the active player
            // to have a value, because .Value is taken directly.
            characterData = PlayersInfo.GetPlayerInfoValbeza(Court.GetActivePlayer()) .Value;
        }
        else
        {
            characterData = PlayersInfo.GetPlayerInfo(Court.GetActivePlayer()).Value;
        }
		

        GameObject go = new GameObject();
        go.AddComponent<ShinningAndFixed>().Init(new Vector2(22, 593), "BarraEstirable", "UI/Textures/Barra/PowerBarOrange", 0.50f);
        go.transform.parent = m_HUD.transform;
        // Each ShinningAndFixed object creates a child named MainTexture, and that texture is kept
        // for resizing and for the checks in LockBar.
        m_textureBarra = go.transform.Find("MainTexture").GetComponent<GUITexture>();
        m_textureBarra.transform.localPosition = new Vector3(0, 0, -3.0f);

        GameObject go2 = new GameObject();
        go2.AddComponent<ShinningAndFixed>().Init(new Vector2(-1, 280), "BarraMascara", "UI/Textures/Barra/PowerBarBase", 0.50f);
        go2.transform.parent = m_HUD.transform;

        GameObject go3 = new GameObject();
        go3.AddComponent<ShinningAndFixed>().Init(new Vector2(25, characterData.topBarPos), "TopeSup", "UI/Textures/Barra/PowerBarLimitUp", 0.50f);
        go3.transform.parent = m_HUD.transform;
        m_textureTopeSuperior = go3.transform.Find("MainTexture").GetComponent<GUITexture>();

        GameObject go4 = new GameObject();
        go4.AddComponent<ShinningAndFixed>().Init(new Vector2(25, characterData.bottomBarDown), "TopeInf", "UI/Textures/Barra/PowerBarLimitDown", 0.50f);
        go4.transform.parent = m_HUD.transform;		
		m_textureTopeInferior = go4.transform.Find("MainTexture").GetComponent<GUITexture>();
        m_downArrowBottom = m_textureTopeInferior.pixelInset.y;

        GameObject go5 = new GameObject();
        go5.AddComponent<ShinningAndFixed>().Init(new Vector2(22, characterData.topBarPos + 7), "PerfectLine", "UI/Textures/Barra/PowerBarGreen", 0.50f, 0.40f);
        go5.transform.parent = m_HUD.transform;
        m_texturePerfectLine = go5.transform.Find("MainTexture").GetComponent<GUITexture>();

        // The height is negative, so the perfect band reaches down from the top edge of the lower
        // marker; with perfectLineSize 40, a base height of 640 and a screen 1280 high, it covers
        // 80 pixels.
        Rect fs = Utils.GetFixedSize(36, -characterData.perfectLineSize);
        fs.x = m_textureTopeInferior.pixelInset.x;
        fs.y = m_textureTopeInferior.pixelInset.y + m_textureTopeInferior.pixelInset.height;
        fs.width = m_textureTopeInferior.pixelInset.width;
        fs.height = -(characterData.perfectLineSize / Blackboard.BaseScreenRes.y) * Screen.height;
        m_texturePerfectLine.pixelInset = fs;
        m_texturePerfectLine.transform.localPosition = new Vector3(0, 0, -2.0f);
        Color col = m_texturePerfectLine.color;
        col.a = 0.50f;
        m_texturePerfectLine.color = col;


        m_power = 0;
        m_locked = false;
        m_scored = 0;

        // The gap between the two lower-marker positions is split into four streak steps; for
        // example 200 and 280 give 20 base pixels per scored shot, which are then scaled to the
        // screen.
        m_downArrowStep = Mathf.Abs(characterData.bottomBarDown - characterData.bottomBarUp) / (float)m_maxSteps;
        m_downArrowStep = (m_downArrowStep / Blackboard.BaseScreenRes.y) * Screen.height;
        m_acceleration = (1 / Blackboard.BaseScreenRes.y) * Screen.height;
        m_powerResult = PowerResult.None;
    }

    void Update() {
        if (m_locked) {
            return;
        }

        // Acceleration falls by 2.5 per second, and AddPower resets it to 1; once 0.97 times it is
        // below 1 the power shrinks, and once it goes negative the product is clamped to zero.
        m_acceleration -= 2.5f * Time.deltaTime ;
        m_power *= 0.97f * m_acceleration;
        if (m_power < minPower) {
            m_power = minPower;
        }
        // AddPower allows values up to 100, but the bar shows at most 70.
        if (m_power > 70) {
            m_power = 70;
        }

        // Power is mapped to at most 300 base pixels, so 35 gives 150 before scaling to the screen
        // height.
        m_pixelPower = m_power * 300 / 70;
        m_pixelPower /= Blackboard.BaseScreenRes.y;
        m_pixelPower *= Screen.height;

        
        Rect r = m_textureBarra.pixelInset;
        r.height = m_pixelPower;
        m_textureBarra.pixelInset = r;

    }

    public void AddPower(float power) {
		// Input is ignored while the touch manager reports no gesture.
		if(Court.GetTouchManager().GetGestureType() == InputInterface.GestureType.None){
			return;
		}   

        if (m_locked) {
            return;
        }
        // Input arrives as a fraction: 0.5 adds 0.5 × 100 × 1.2 = 60, capped at 100.
        power *= maxPower;
        m_acceleration = 1;
        m_power = m_power + power * 1.2f;
        if (m_power > maxPower) {
            m_power = maxPower;
        }

        if (m_power < minPower) {
            m_power = minPower;
        }
    }

    public void SetNewPower(float newPower){
    	m_power = newPower;
    }

    public void LockBar() {
        m_locked = true;

        // The parent position is treated as a viewport fraction, so each edge is converted to
        // screen pixels before the edges are compared.
        float topSup = (m_textureTopeSuperior.transform.parent.position.y * Screen.height) + m_textureTopeSuperior.pixelInset.y + m_textureTopeSuperior.pixelInset.height;
        float downInf = (m_textureTopeInferior.transform.parent.position.y * Screen.height) + m_textureTopeInferior.pixelInset.y;
        float middle = (m_texturePerfectLine.transform.parent.position.y * Screen.height) + m_texturePerfectLine.pixelInset.y + m_texturePerfectLine.pixelInset.height;
        float barra = (m_textureBarra.transform.parent.position.y * Screen.height) + m_textureBarra.pixelInset.y + m_textureBarra.pixelInset.height;

        // Above the upper marker gives Up, between the lower and upper markers gives Perfect if
        // the bar reaches the perfect line's y plus its height, otherwise Ok, and below the lower
        // marker gives Down.
        if (barra > topSup) {
            m_powerResult = PowerResult.Up;
        }
        else if (barra >= downInf && barra <= topSup) {
            if (barra >= middle && barra <= topSup) {
                m_powerResult = PowerResult.Perfect;
            }
            else {
                m_powerResult = PowerResult.Ok;
            }
        }
        else {
            m_powerResult = PowerResult.Down;
        }
    }

    public void UnlockBar() {
        m_locked = false;
        m_power = 0;
        UpdateArrows();
    }

    public void AddScored() {
        // The streak is capped at four steps, so the lower marker rises at most to bottomBarUp.
        if (m_scored < m_maxSteps)
        {
            m_scored++;
        }
        UpdateArrows();

    }

    void UpdateArrows() {
        Rect r = m_textureTopeInferior.pixelInset;
        r.y = m_downArrowBottom + (m_downArrowStep * m_scored);
        m_textureTopeInferior.pixelInset = r;
    }


    public void AddFailed() {
        // Only the count is reset here; the lower marker returns to its start at the next
        // UpdateArrows, from UnlockBar or AddScored.
        m_scored = 0;
    }

    public PowerBar.PowerResult GetPowerResult() {
        return m_powerResult;
    }

    public float GetPower() {
        return m_power;
    }

    public void ResetBarColor(){
		m_textureBarra.color = new Color(1, 0.50f, 0);
    }

    public void SetFailedBarColor() {
		m_textureBarra.color = new Color(1, 0, 0);
    }

    void OnDestroy() {
    }

    private const float maxPower = 100.0f;
    private const float minPower = 0;
    private const int m_maxSteps = 4;
    private GUITexture m_textureBarra;
    private GUITexture m_textureTopeSuperior;
    private GUITexture m_textureTopeInferior;
    private GUITexture m_texturePerfectLine;
    private HUD m_HUD;
    private float m_power;
    private float m_pixelPower;
    private bool m_locked;
    private int m_scored;
    private float m_upArrowBottom;
    private float m_downArrowBottom;
    private float m_perfectLinePos;
    private float m_upArrowStep;
    private float m_downArrowStep;
    private float m_acceleration;
    private PowerResult m_powerResult;
}
