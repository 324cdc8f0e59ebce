/*
 * Builds the level-select screen from this object's child LevelButtons and applies saved progress
 * from GameInfo to each. Awake registers the singleton, enters the Init state and initialises
 * GameInfo. Start shows the banner, subscribes to BUTTON_CLICKED, gathers the buttons, then sets
 * each one's Indice, Score and state. Per-level state comes from SaveListMapGame only when its
 * count matches the button count; otherwise every button is simply unlocked. Clicks come back
 * through OnEvent and are logged.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour, IListener
{
    private enum StateLevelManager { StateLevelManagerInit, StateLevelManagerWait, StateLevelManagerShowHelp, StateLevelManagerEnd };

    /// <summary>
    /// Indexed by child position, not by button position; see the loop in Start.
    /// </summary>
    public List<Sprite> SpriteList = new List<Sprite>();
    public Sprite SpriteBlocked;
    
    /// singleton
    private static LevelManager instance = null;
    public static LevelManager Instance
    {
        get
        {
            return instance;
        }
    }

    public void Init()
    {
       Debug.Log("LevelManager Init");
    }

    List<LevelButton> ListeLevelButton = new List<LevelButton>();

    private StateLevelManager m_stateLevelManager;

	private void Awake ()
	{
        // The first LevelManager keeps the slot; a later one only logs an error and still runs the
        // rest of its own Awake.
        if (instance)
        {
            if (instance.GetInstanceID() != this.GetInstanceID())
                Debug.LogError("LevelManager Error duplicate it ");
        }
        else
            instance = this;

        init_StateLevelManagerInit();
        // GameInfo is initialised here so that Start, which runs after Awake, can read
        // SaveListMapGame and the configuration.
        GameInfo.Instance.Init();

	}
    
	// Use this for initialization
	void Start () 
	{
        EventManager.Instance.PostNotification(EVENT_TYPE.ADMOD_SHOWBANNER, this, -1);
        // Subscribing here lets OnEvent receive the BUTTON_CLICKED notification that each
        // LevelButton posts when clicked.
        EventManager.Instance.AddListener(EVENT_TYPE.BUTTON_CLICKED, this);

        // bulid our button list from our sons...
        for (int i = 0; i < transform.childCount; )
        {
            GameObject ele = transform.GetChild(i).gameObject;
            // i counts all children, so if child 0 has no LevelButton, the first button gets
            // SpriteList[1]; buttons past the end of SpriteList keep their current sprite.
            if (ele.GetComponent<LevelButton>())
            {
                ListeLevelButton.Add(ele.GetComponent<LevelButton>());
                if (SpriteList.Count > i)
                {
                    ele.GetComponent<LevelButton>().setImage(SpriteList[i]);
                }
            }
            ++i;
        }

        //-----------------------------------------------------
        if (ListeLevelButton.Count == GameInfo.Instance.SaveListMapGame.Count)
        {
            // ok ! level and Game Info match up let's put some score and start on level
            for (int i = 0; i < ListeLevelButton.Count; ++i)
            {
                // Indice is set before ChangeState because every state label reads it.
                ListeLevelButton[i].Indice = i;
                ListeLevelButton[i].Score = GameInfo.Instance.SaveListMapGame[i].iScore;
                if (GameInfo.Instance.SaveListMapGame[i].isBlocked == true)
                {
                    // In the debug configuration a blocked level is shown unlocked; otherwise it
                    // is locked and SpriteBlocked replaces the sprite from SpriteList.
                    if (GameInfo.Instance.GAMEINFOCONFIGURATION == GameInfo.GameInfoConfiguration.GameInfo_Debug)
			            ListeLevelButton[i].ChangeState(LevelButton.StateLevelButton.StateLevelButtonUnLocked);
                    else
                    {
                        ListeLevelButton[i].ChangeState(LevelButton.StateLevelButton.StateLevelButtonLocked);
                        ListeLevelButton[i].setImage(SpriteBlocked);
                    }
                }
                else
                {
                    // WinStars 0 to 3 map to UnLocked and the one-, two- and three-star states;
                    // any other value calls no ChangeState, so the button stays in the Init state
                    // from its Awake.
                    if (GameInfo.Instance.SaveListMapGame[i].WinStars == 0)
                        ListeLevelButton[i].ChangeState(LevelButton.StateLevelButton.StateLevelButtonUnLocked);
                    else if (GameInfo.Instance.SaveListMapGame[i].WinStars == 1)
                        ListeLevelButton[i].ChangeState(LevelButton.StateLevelButton.StateLevelButtonOneStart);
                    else if (GameInfo.Instance.SaveListMapGame[i].WinStars == 2)
                        ListeLevelButton[i].ChangeState(LevelButton.StateLevelButton.StateLevelButtonTwoStart);
                    else if (GameInfo.Instance.SaveListMapGame[i].WinStars == 3)
                        ListeLevelButton[i].ChangeState(LevelButton.StateLevelButton.StateLevelButtonThreeStart);
                }
            }
        }
        else
        {
            // When the counts differ, every button is indexed and unlocked, and Score keeps its
            // default of 0.
            for (int i = 0; i < ListeLevelButton.Count; ++i)
            {
                ListeLevelButton[i].Indice = i;
                ListeLevelButton[i].ChangeState(LevelButton.StateLevelButton.StateLevelButtonUnLocked);
            }
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
	    // All four update handlers are empty, so this dispatch does no work in any state.
	    switch(m_stateLevelManager)
        {
            case StateLevelManager.StateLevelManagerInit: update_StateLevelManagerInit(); break;
            case StateLevelManager.StateLevelManagerWait: update_StateLevelManagerWait(); break;
            case StateLevelManager.StateLevelManagerEnd : update_StateLevelManagerEnd(); break;
            case StateLevelManager.StateLevelManagerShowHelp : update_StateLevelManagerShowHelp(); break;
        }
	}

    private float TimeElapsed = 0;
    private float TotalTime = 1;

    // Do Actions for state
    private void init_StateLevelManagerInit()
    {
        m_stateLevelManager = StateLevelManager.StateLevelManagerInit;
        TimeElapsed = 0;

        Debug.Log("LevelManager::init_StateExampleInit");
    }
    private void update_StateLevelManagerInit()
    {
    }

    private void init_StateLevelManagerWait()
    {
        m_stateLevelManager = StateLevelManager.StateLevelManagerWait;
        TimeElapsed = 0;

    }
    private void update_StateLevelManagerWait()
    {

    }

    private void init_StateLevelManagerEnd()
    {
        m_stateLevelManager = StateLevelManager.StateLevelManagerEnd;
        TimeElapsed = 0;

    }
    private void update_StateLevelManagerEnd()
    {

    }

    private void init_StateLevelManagerShowHelp()
    {
        m_stateLevelManager = StateLevelManager.StateLevelManagerShowHelp;
        TimeElapsed = 0;

    }
    private void update_StateLevelManagerShowHelp()
    {
    }

    /// //////////////////////////////////
    /// Listener
    /// //////////////////////////////////
    public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Param = null)
    {
        switch (Event_Type)
        {
            // Param is unboxed to int; LevelButton sends its Indice as this value.
            case EVENT_TYPE.BUTTON_CLICKED: OnBUTTON_CLICKED(Sender, (int)Param); break;
        }
    }
    
    void OnBUTTON_CLICKED(Component _sender, int NewValue)
    {
        // Logs the manager's own object name together with the clicked index, not the sender's
        // name.
        Debug.Log("Object: " + gameObject.name + " Indice is: " + NewValue.ToString());
    }

    public void OnBackButtonClicked()
    {
        EventManager.Instance.PostNotification(EVENT_TYPE.SOUNDS_PLAYCLICK, this, -1);
        // Posts BACKBUTTON_CLICKED with 0; this class listens only for BUTTON_CLICKED, so other
        // listeners handle it.
        EventManager.Instance.PostNotification(EVENT_TYPE.BACKBUTTON_CLICKED, this, 0);
    }

}
