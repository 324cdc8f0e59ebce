/*
 * Drives one level-select button as a small state machine. The owner sets Indice and Score, then
 * calls ChangeState, whose init step records the state, writes a label and sets whether the Button
 * can be clicked. Labels appear only when GameInfo is in its debug configuration; otherwise
 * SetIndice and SetTex blank the text. Awake caches the Button and enters the Init state, and
 * Update dispatches only Init, Wait and End, whose handlers are empty. A click posts sound, banner
 * and level-index notifications through EventManager.
 */
using UnityEngine;
using UnityEngine.UI;                     // for Image
using UnityEngine.Events;                   // for UnityEvent
using System.Collections;                 // for IEnumerator

public class LevelButton : MonoBehaviour
{
    /// <summary>
    /// Locked is the one state that disables the button; UnLocked and the three star states enable
    /// it, and Init, Wait and End leave interactability as it was.
    /// </summary>
    public enum StateLevelButton { StateLevelButtonInit, StateLevelButtonWait, StateLevelButtonLocked, StateLevelButtonUnLocked, StateLevelButtonOneStart, StateLevelButtonTwoStart, StateLevelButtonThreeStart, StateLevelButtonEnd };

    public GameObject eLevelMapText;
    private Button m_Button;

    /// <summary>
    /// Stays -1 until the setter runs, because the setter's clamp keeps every assigned value in
    /// 0..100; a state label built before Indice is set therefore shows -1.
    /// </summary>
    private int m_Indice = -1;
    public int Indice
    {
        get
        {
            return m_Indice;
        }
        set
        {
            // Clamped before use, so 150 becomes 100 and -3 becomes 0; the label is refreshed at
            // once through SetIndice.
            m_Indice = Mathf.Clamp(value, 0, 100);
            SetIndice(m_Indice);
        }
    }

    private int m_Score = 0;
    public int Score
    {
        get
        {
            return m_Score;
        }
        set
        {
            // Clamped to 0..1000, so 1500 is stored as 1000; nothing else in this class reads
            // Score.
            m_Score = Mathf.Clamp(value, 0, 1000);
        }
    }

    /// <summary>
    /// In debug the number shown is one-based, so index 4 shows "5"; a later ChangeState replaces
    /// it through SetTex with the zero-based index plus a state suffix.
    /// </summary>
    void SetIndice(int _indice)
    {
        if (GameInfo.Instance.GAMEINFOCONFIGURATION == GameInfo.GameInfoConfiguration.GameInfo_Debug)
        {
            if (eLevelMapText)
                eLevelMapText.GetComponent<Text>().text = (_indice + 1).ToString();
        }
        else
        {
            if (eLevelMapText)
                eLevelMapText.GetComponent<Text>().text = "";
        }
    }

	private void Awake ()
	{
        // Cached here because the Locked, UnLocked and star init steps set interactable on it, so
        // those states need Awake to have run on an object that carries a Button.
        m_Button = GetComponent<Button>();

        init_StateLevelButtonInit();
	}
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{

        // Only three states have a per-frame handler; while the button is Locked, UnLocked or in a
        // star state, nothing runs each frame.
        switch (m_stateLevelButton)
        {
            case StateLevelButton.StateLevelButtonInit: update_StateLevelButtonInit(); break;
            case StateLevelButton.StateLevelButtonWait: update_StateLevelButtonWait(); break;
            case StateLevelButton.StateLevelButtonEnd: update_StateLevelButtonEnd(); break;
        }
	}

    private StateLevelButton m_stateLevelButton;
    private float TimeElapsed = 0;
    private float TotalTime = 1;

    /// <summary>
    /// Uses the same debug gate as SetIndice: outside debug, whatever text is passed is replaced by
    /// an empty string.
    /// </summary>
    public void SetTex(string _text)
    {
        if (GameInfo.Instance.GAMEINFOCONFIGURATION == GameInfo.GameInfoConfiguration.GameInfo_Debug)
        {
            if (eLevelMapText)
                eLevelMapText.GetComponent<Text>().text = _text;
        }
        else
        {
            if (eLevelMapText)
                eLevelMapText.GetComponent<Text>().text = "";
        }
    }
    public void setImage(Sprite spriteRef)
    {
        // The sprite goes on the Image of this same object; with no Image, the call does nothing.
        Image eImage = GetComponent<Image>();
        if (eImage)
        {
            eImage.sprite = spriteRef;
        }
    }

    // Call To Change State
    public void ChangeState(StateLevelButton _stateLevelButton)
    {
        // Each case runs the matching init step, and that step is what records the new state, so
        // the state changes only through here; the default branch only logs.
        switch (_stateLevelButton)
        {
            case StateLevelButton.StateLevelButtonInit:
                init_StateLevelButtonInit();
                break;
            case StateLevelButton.StateLevelButtonWait:
                init_StateLevelButtonWait();
                break;
            case StateLevelButton.StateLevelButtonEnd:
                init_StateLevelButtonEnd();
                break;
            case StateLevelButton.StateLevelButtonLocked:
                init_StateLevelButtonLocked();
                break;
            case StateLevelButton.StateLevelButtonUnLocked:
                init_StateLevelButtonUnLocked();
                break;
            case StateLevelButton.StateLevelButtonOneStart:
                init_StateLevelButtonOneStart();
                break;
            case StateLevelButton.StateLevelButtonTwoStart:
                init_StateLevelButtonTwoStart();
                break;
            case StateLevelButton.StateLevelButtonThreeStart:
                init_StateLevelButtonThreeStart();
                break;
            default:
                Debug.Log("LevelManager::ChangeState Error");
                break;
        }
    }

    // Do Actions for state
    private void init_StateLevelButtonInit()
    {
        m_stateLevelButton = StateLevelButton.StateLevelButtonInit;
        TimeElapsed = 0;

        Debug.Log("LevelManager::init_StateExampleInit");
    }
    private void update_StateLevelButtonInit()
    {
    }

    private void init_StateLevelButtonWait()
    {
        m_stateLevelButton = StateLevelButton.StateLevelButtonWait;
        TimeElapsed = 0;

        Debug.Log("LevelManager::init_StateLevelButtonWait");
        // The suffix letter marks the state; Indice is read at this point, so it must be set
        // before ChangeState or the label shows -1.
        SetTex(Indice.ToString() + "W");
    }
    private void update_StateLevelButtonWait()
    {

    }

    private void init_StateLevelButtonEnd()
    {
        m_stateLevelButton = StateLevelButton.StateLevelButtonEnd;
        TimeElapsed = 0;

        Debug.Log("LevelManager::init_StateLevelButtonEnd");
        SetTex(Indice.ToString()  + "E");
    }
    private void update_StateLevelButtonEnd()
    {

    }

    private void init_StateLevelButtonLocked()
    {
        m_stateLevelButton = StateLevelButton.StateLevelButtonLocked;
        TimeElapsed = 0;
        
        Debug.Log("LevelManager::init_StateLevelButtonLocked");
        SetTex(Indice.ToString() + "L");
        // After this, clicks stop reaching OnButtonClicked until an UnLocked or star state
        // re-enables the button.
        m_Button.interactable = false;
    }
    private void update_StateLevelButtonLocked()
    {

    }

    private void init_StateLevelButtonUnLocked()
    {
        m_stateLevelButton = StateLevelButton.StateLevelButtonUnLocked;
        TimeElapsed = 0;

        Debug.Log("LevelManager::init_StateLevelButtonUnLocked");
        SetTex(Indice.ToString() + "U");
        if (m_Button.interactable == false)
            m_Button.interactable = true;
    }
    private void update_StateLevelButtonUnLocked()
    {

    }
    private void init_StateLevelButtonOneStart()
    {
        m_stateLevelButton = StateLevelButton.StateLevelButtonOneStart;
        TimeElapsed = 0;

        Debug.Log("LevelManager::init_StateLevelButtonOneStart");
        SetTex(Indice.ToString() + "*");
        m_Button.interactable = true;
    }
    private void update_StateLevelButtonOneStart()
    {

    }
    private void init_StateLevelButtonTwoStart()
    {
        m_stateLevelButton = StateLevelButton.StateLevelButtonTwoStart;
        TimeElapsed = 0;

        Debug.Log("LevelManager::init_StateLevelButtonTwoStart");
        // The number of asterisks is the star count: Indice 4 in TwoStart shows "4**" in debug.
        SetTex(Indice.ToString() + "**");
        m_Button.interactable = true;
    }
    private void update_StateLevelButtonTwoStart()
    {

    }
         
    private void init_StateLevelButtonThreeStart()
    {
        m_stateLevelButton = StateLevelButton.StateLevelButtonThreeStart;
        TimeElapsed = 0;

        Debug.Log("LevelManager::init_StateLevelButtonThreeStart");
        SetTex(Indice.ToString() + "***");
        m_Button.interactable = true;
    }
    private void update_StateLevelButtonThreeStart()
    {

    }

    /// //////////////////////////////////
    /// Listener
    /// //////////////////////////////////
    public void OnButtonClicked()
    {
        // Three notifications go out in order: click sound, hide banner, then BUTTON_CLICKED
        // carrying Indice, which LevelManager casts back to int; the first two pass -1.
        EventManager.Instance.PostNotification(EVENT_TYPE.SOUNDS_PLAYCLICK, this, -1);
        EventManager.Instance.PostNotification(EVENT_TYPE.ADMOD_HIDEBANNER, this, -1);
        EventManager.Instance.PostNotification(EVENT_TYPE.BUTTON_CLICKED, this, Indice);
    }
}
