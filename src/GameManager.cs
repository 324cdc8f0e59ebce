/*
 * Runs one round of a card-taking game on the cards under this object, as a state machine stepped
 * by Update. Init deals values, Main waits for clicks, Moving animates a taken card onto the
 * reference card, Undo animates it back, and End posts the recap. A card may be taken when it is
 * open and its value is one above or below the reference value, with 11 and 0 also counting as
 * neighbours. Clicking the pile draws a new reference value from a limited count and costs points.
 * Values drawn with no take on them are saved so RestartOldCarte can replay them, and cards learn
 * of takes and undos through CARTE_VALIDE_CHOISI events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{

    private int     MinScoreToContinue  = 3; 

    /// <summary>
    /// Points added per taken card; undo takes them back when the score allows.
    /// </summary>
    private int     ScoreGagner         = 2; 
    /// <summary>
    /// Points lost per draw from the pile, taken only while the score is at least this much.
    /// </summary>
    private int     ScorePerdu          = 1; 


    /// <summary>
    /// Points subtracted when five more draws are bought, without checking the score first.
    /// </summary>
    private int     ScorePerduPourPlusDeCarte = 2;

    enum State
    {
        State_Init,
        State_Main,
        State_Moving,
        State_Choose,
        State_End,
        State_Undo
    }
    /// <summary>
    /// Update calls the update_ method matching this state each frame, and the start_ methods
    /// switch it.
    /// </summary>
    State               m_state;

    // carte logic
    private GameObject  m_Carte_Reference;
    /// <summary>
    /// Value of the reference card, the one every take is compared with.
    /// </summary>
    private int         m_CurrentIndice;
    /// <summary>
    /// Reference value set by the last draw, at start or by replay. A take sets it to -1, so it
    /// still equals m_CurrentIndice only if no card was taken on it since.
    /// </summary>
    private int         m_CurrentIndiceOld;
    /// <summary>
    /// True while saved reference values are being replayed after RestartOldCarte; PlusDeCarte
    /// clears it.
    /// </summary>
    private bool        m_bOldCurrentIndice;
    /// <summary>
    /// Position in OldCurrentIndice of the value shown during replay.
    /// </summary>
    private int         m_IndOldCurrentIndice;
    /// <summary>
    /// Reference values on which no card was taken before the next draw, in draw order.
    /// </summary>
    private List<int>   OldCurrentIndice = new List<int>();

    // gui
    public int  NombreDeCarte;
    /// <summary>
    /// How many earlier cards may already hold a value before it is refused; with 1, each value
    /// appears on at most two cards.
    /// </summary>
    public int  NombreFoisRepterChiffres = 1;

    private Text        m_TextNombreDeCarte;
    private Text        m_Text_Score;
    private Text        m_Text_Message;

    // Recap
    private bool        m_isSucess;

    // Animation Carte
    private int         m_NombredeCarte;    
    private int         m_Score;

    private GameObject  m_Carte_Translate;

     // undo
    private GameObject  m_Undo_Carte_Translate;
    /// <summary>
    /// Board position of the last taken card, where undo moves it back to.
    /// </summary>
    private Vector3     m_UndoPosition;
    /// <summary>
    /// Set by UndoOldCarte; the undo runs only while m_bCanUndoOldCarte is also true.
    /// </summary>
    private bool        m_bUndoOldCarte;
    /// <summary>
    /// True from a take until the next draw or the end of an undo, so only the latest take can be
    /// undone, and only before drawing.
    /// </summary>
    private bool        m_bCanUndoOldCarte;
    /// <summary>
    /// Reference value before the last take, restored by undo.
    /// </summary>
    private int         m_UndoCurrentIndice;
    private int         m_UndoCurrentIndiceOld;

    // lerping
    public  float   timeTakenDuringLerp = 1f;
    private bool    _isLerping;

    /// <summary>
    /// Endpoints and start time are shared by the take and undo animations; each one sets them when
    /// it starts.
    /// </summary>
    private Vector3 _startPosition;
    private Vector3 _endPosition;

    private float _timeStartedLerping;
    private GameObject m_ButtonMore5;
    private GameObject m_ButtonRestartCarte;

    private RefCarte_Script m_RefCarte_Script;

    private bool    m_bNoMoreCarte;
    /// <summary>
    /// Draws made while exactly one card was open since the last take or PlusDeCarte; from two on,
    /// draws may be steered toward that card.
    /// </summary>
    private int     m_EssaiUneSeuleCarte;

    // randmom vibrate
    private float TimeElapsed = 0;
    /// <summary>
    /// Seconds spent in Main with a takeable card before a hint vibration.
    /// </summary>
    private float TotalTime = 4;


    public int NombredeCarte
    {
        set
        {
            m_NombredeCarte = value;
            if ( m_TextNombreDeCarte)
            {
                m_TextNombreDeCarte.text = m_NombredeCarte.ToString();
            }
        }
        get
        {
            return m_NombredeCarte;
        }
    }

    public int Score
    {
        set
        {
            m_Score = value;
            if (m_Text_Score)
            {
                m_Text_Score.text = m_Score.ToString();
            }
        }
        get
        {
            return m_Score;
        }
    }

    // Use this for initialization
    void Start()
    {
        Debug.Log("Start Map");
        if (m_Carte_Reference == null)
        {
            m_Carte_Reference = GameObject.Find("Carte Reference");
            if (m_Carte_Reference == null)
            {
                Debug.LogError("Carte Reference not FOUND");
            }
            m_RefCarte_Script = m_Carte_Reference.GetComponent<RefCarte_Script>();

            if (m_RefCarte_Script.SpriteList.Count != 0)
            {
                m_CurrentIndice = Random.Range(0, m_RefCarte_Script.SpriteList.Count);
                int _RandomCarte = Random.Range(0, 4);
                // The first reference value counts as drawn with no take yet, and is also the undo
                // baseline.
                m_CurrentIndiceOld = m_UndoCurrentIndice = m_CurrentIndice;
                ChangeSpriteRef(m_CurrentIndice, _RandomCarte);
                Debug.Log("CurrentIndice::" + m_CurrentIndice.ToString());
            }
        }

        GameObject TextObject = GameObject.Find("NbCarte");
        if (TextObject != null)
        {
            m_TextNombreDeCarte = TextObject.GetComponent<Text>();
            if (m_TextNombreDeCarte)
            {
                m_TextNombreDeCarte.text = NombreDeCarte.ToString();
            }
        }
        // Goes through the property so the counter text and m_NombredeCarte both hold the
        // inspector count.
        NombredeCarte = NombreDeCarte;

        TextObject = GameObject.Find("NbScore");
        if (TextObject != null)
        {
            m_Text_Score = TextObject.GetComponent<Text>();
            if (m_Text_Score)
            {
                m_Text_Score.text = m_Score.ToString();
            }
        }

        TextObject = GameObject.Find("NbMessage");
        if (TextObject != null)
        {
            m_Text_Message = TextObject.GetComponent<Text>();
            if(m_Text_Message)
            {
                m_Text_Message.text = string.Empty;
            }
        }

        if ( m_ButtonMore5 == null)
        {
            m_ButtonMore5 = GameObject.Find("ButtonMore5");
            if ( m_ButtonMore5 != null)
            {
                m_ButtonMore5.SetActive(false);
            }
        }

        if (m_ButtonRestartCarte == null)
        {
            m_ButtonRestartCarte = GameObject.Find("ButtonRestartCarte");
            if (m_ButtonRestartCarte != null)
            {
                m_ButtonRestartCarte.SetActive(false);
            }
        }

        // RestartMap stays visible only in the debug configuration.
        if ( GameInfo.Instance.GAMEINFOCONFIGURATION != GameInfo.GameInfoConfiguration.GameInfo_Debug)
        {
            GameObject MapRestart = GameObject.Find("RestartMap");
            if (MapRestart != null)
            {
                MapRestart.SetActive(false);
            }
        }

        // Dealing happens here; Main starts on the next Update through update_Init.
        start_Init();
    }

    // Update is called once per frame
    void Update()
    {
        switch (m_state)
        {
            case State.State_Init: update_Init(); break;
            case State.State_Main: update_Main(); break;
            case State.State_Choose: update_Choose(); break;
            case State.State_Moving: update_Moving(); break;
            case State.State_Undo: update_Undo(); break;
            case State.State_End: update_End(); break;
        }
    }

    //-State Init-----------------------------------
    void start_Init()
    {
        m_state = State.State_Init;
        
        int[] Indice = new int[transform.childCount];
        // Children that get no card keep -1, which matches no value.
        for (int k = 0; k < Indice.Length; k++)
        {
            Indice[k] = -1;
        }

        Debug.Log("Creation de la list Begin");
        m_bNoMoreCarte = false;

        // Children tagged GameController are skipped. Each value is redrawn until it appears at
        // most NombreFoisRepterChiffres times among earlier children. Example with the limit at 1:
        // if value 4 is already on two earlier cards, a third 4 is refused and a new value is
        // drawn.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (this.transform.GetChild(i).gameObject.tag != "GameController")
            {
                Carte carte = this.transform.GetChild(i).gameObject.GetComponent<Carte>();
                if (carte)
                {
                    int IndiceSprite = 0;

                    bool bRandom = true;
                    while( bRandom)
                    {
                        bRandom = false;
                        IndiceSprite = Random.Range(0, m_RefCarte_Script.SpriteList.Count);
                        int NombreFoisObjet=0;
                        for (int k = 0; k < i ; k++)
                        {
                            if (IndiceSprite == Indice[k])
                            {
                                NombreFoisObjet++;
                                bRandom = true;
                            }
                        }

                        if ( NombreFoisObjet <= NombreFoisRepterChiffres)
                        {
                            bRandom = false;
                        }
                    }

                    
                    Debug.Log("ListIndice[" + i.ToString() + "] =" + IndiceSprite.ToString());
                    Indice[i] = IndiceSprite;
                    carte.ChangeSprite(IndiceSprite);
                }
            }
        }
        Debug.Log("Creation de la list Done");
    }

    void update_Init()
    {
        start_Main();
    }

    //-State Main-----------------------------------
    void start_Main()
    {
        m_state = State.State_Main;

    }

    void update_Main()
    {
        m_bNoMoreCarte = false;
        bool bAllCarte = true;

        for (int i = 0; i < transform.childCount; i++)
        {
            Carte carte = this.transform.GetChild(i).gameObject.GetComponent<Carte>();

            if (carte)
            {
                if (carte.LIVE && !carte.BLOCKED)
                {
                    int IndiceCarte = carte.IndiceCarte;

                    // Looks for any open card that neighbours the reference. With reference 5,
                    // cards 4 and 6 count; with 11, cards 10 and 0; with 0, cards 1 and 11.
                    if (IndiceCarte == m_CurrentIndice - 1
                        || IndiceCarte == m_CurrentIndice + 1
                        || ( ( m_CurrentIndice == 11 && IndiceCarte == 0 ) || ( m_CurrentIndice == 0 && IndiceCarte == 11)))
                    {
                        bAllCarte = false;
                    }
                }
            }
        }

        // No move is left on the board; if the pile is also empty, the round ends as a failure.
        if (bAllCarte)
        {
            m_bNoMoreCarte = true;
            if (GameInfo.Instance.GAMEINFOCONFIGURATION == GameInfo.GameInfoConfiguration.GameInfo_Debug
                && m_Text_Message)
            {
                m_Text_Message.text = "No more carte";
            }

            if( NombredeCarte == 0)
            {
                m_isSucess = false;
                start_End();
            }
        }
        else
        {
            if (m_Text_Message)
            {
                m_Text_Message.text = string.Empty;
            }
            // Hint timer; it only runs while a move exists and is reset by any click that hits a
            // collider.
            TimeElapsed += Time.deltaTime;



            if (TimeElapsed > TotalTime)
            {
                for (int i = 0; i < transform.childCount; i++)
                {
                    Carte carte = this.transform.GetChild(i).gameObject.GetComponent<Carte>();

                    if (carte)
                    {
                        if (carte.LIVE && !carte.BLOCKED)
                        {
                            int IndiceCarte = carte.IndiceCarte;

                            if (IndiceCarte == m_CurrentIndice - 1
                                || IndiceCarte == m_CurrentIndice + 1
                                || ((m_CurrentIndice == 11 && IndiceCarte == 0) || (m_CurrentIndice == 0 && IndiceCarte == 11)))
                            {
                                // The timer resets once any takeable card is found, and each
                                // takeable card then vibrates with one chance in three.
                                TimeElapsed = 0;
                                if (Random.Range(0, 3) == 1)
                                {
                                    carte.LaunchVibration();
                                }
                            }
                        }
                    }
                }
            }
        }

        // Acts on mouse button release. The object named Carte List is the pile; any other hit
        // counts only if it carries an unblocked Carte.
        if (Input.GetKeyUp(KeyCode.Mouse0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {

                TimeElapsed = 0;

                if (hit.transform.gameObject.name == "Carte List")
                {
                    ChangeIndice();
                }
                else
                {
                    GameObject go = hit.transform.gameObject;
                    // velrif que c'est une carte
                    if (go)
                    {
                        Carte carte = go.GetComponent<Carte>();
                        if (carte && !carte.BLOCKED)
                        {
                            // check die that card
                            int IndiceCarte = carte.IndiceCarte;

                            if (IndiceCarte == m_CurrentIndice -1
                                || IndiceCarte == m_CurrentIndice +1
                                || ((m_CurrentIndice == 11 && IndiceCarte == 0) || (m_CurrentIndice == 0 && IndiceCarte == 11)))
                            {
                                // LIVE is cleared before the event is posted so the cards under
                                // this one unblock when they recheck. The card, its position and
                                // the current reference value are kept here for start_Undo.
                                carte.LIVE = false;
                                m_Carte_Translate = go;
                                m_Undo_Carte_Translate  = go;
                                m_UndoPosition = m_Undo_Carte_Translate.transform.position;
                                m_UndoCurrentIndice = m_CurrentIndice;

                                start_Moving();

                                Debug.Log("Carte Indice::" + IndiceCarte.ToString());

                                // update old m_CurrentIndice
                                if ( m_bOldCurrentIndice && m_CurrentIndiceOld == m_CurrentIndice)
                                {
                                    // In replay, the first take on a saved value drops it, and the
                                    // next draw shows the value that followed it.
                                    OldCurrentIndice.RemoveAt(m_IndOldCurrentIndice--);
                                    m_CurrentIndiceOld = -1;
                                }
                                // Undo restores this mark; a value dropped from the replay stays dropped.
                                m_UndoCurrentIndiceOld = m_CurrentIndiceOld;
                                m_CurrentIndiceOld = -1;

                                // The sound plays for a valid take, and CARTE_VALIDE_CHOISI
                                // carries the taken card's instance ID.
                                EventManager.Instance.PostNotification(EVENT_TYPE.SOUNDS_PLAYGOOD, this, -1);
                                EventManager.Instance.PostNotification(EVENT_TYPE.CARTE_VALIDE_CHOISI, this, go.GetInstanceID());
                            }
                            else
                            {
                                EventManager.Instance.PostNotification(EVENT_TYPE.SOUNDS_PLAYBAD, this, -1);
                                carte.LaunchVibration();
                            }
                        }
                    }
                }
            }
        }

        // An undo request runs only from Main and only if no draw has followed the last take.
        if (m_bUndoOldCarte && m_bCanUndoOldCarte)
        {
            start_Undo();
        }
    }

    //-State Choose-----------------------------------
    void start_Choose()
    {
        m_state = State.State_Choose;
    }

    void update_Choose()
    {

    }

    //-State Moving-----------------------------------
    void start_Moving()
    {
        // A take opens the undo window, drops any pending undo request and resets the
        // single-open-card draw count.
        m_bCanUndoOldCarte  = true;
        m_bUndoOldCarte     = false;

        Score += ScoreGagner;


        m_EssaiUneSeuleCarte = 0;

        m_state = State.State_Moving;
        startLerping();
    }

    void update_Moving()
    {
        updateLerping();
    }

    //-State End-----------------------------------

    void start_End()
    {
        m_state = State.State_End;

        if ( m_isSucess)
        {
            if ( GameInfo.Instance.GAMEINFOCONFIGURATION == GameInfo.GameInfoConfiguration.GameInfo_Debug
                && m_Text_Message)
            {
                m_Text_Message.text = "Good";
            }

            // ScoreGagner points per child; 20 children gives 40.
            RecapMenuManager.Instance.MaxScore = this.transform.childCount * ScoreGagner;
            // On success the recap gets the running score; on failure it gets 0.
            EventManager.Instance.PostNotification(EVENT_TYPE.RECAP_SHOW, this, Score);   

        }
        else
        {

            if (GameInfo.Instance.GAMEINFOCONFIGURATION == GameInfo.GameInfoConfiguration.GameInfo_Debug
                && m_Text_Message)
            {
                m_Text_Message.text = "Bad";
            }

            EventManager.Instance.PostNotification(EVENT_TYPE.RECAP_SHOW, this, 0);   
        }

    }

    void update_End()
    {

    }



    //-State Undo-----------------------------------
   
    void start_Undo()
    {
        m_state = State.State_Undo;

        // The refund is only taken back when the score covers it, so this step cannot push the
        // score below zero.
        if ( Score >= ScoreGagner)
        {
            Score -= ScoreGagner;
        }

        _isLerping = true;
        _timeStartedLerping = Time.time;
        // The card was deactivated when it reached the reference; it is shown again and made live,
        // and the event below makes the cards under it block again.
        m_Undo_Carte_Translate.SetActive(true);
        Carte mycarte = m_Undo_Carte_Translate.GetComponent<Carte>();
        if ( mycarte)
        {
            mycarte.LIVE = true;
        }

        _startPosition = m_Carte_Reference.transform.position;
        _endPosition = m_UndoPosition;

        // The reference value and its untaken mark go back to what they were before the take.
        m_CurrentIndice = m_UndoCurrentIndice;
        m_CurrentIndiceOld = m_UndoCurrentIndiceOld;
        ChangeSpriteRef(m_CurrentIndice, mycarte.m__RandomCarte);

        EventManager.Instance.PostNotification(EVENT_TYPE.CARTE_VALIDE_CHOISI, this, m_Undo_Carte_Translate.GetInstanceID());
    }

    void update_Undo()
    {
        if (_isLerping)
        {
            float timeSinceStarted = Time.time - _timeStartedLerping;
            float percentageComplete = timeSinceStarted / timeTakenDuringLerp;
            // Vector3.Lerp clamps the fraction to 0..1, so a late frame lands exactly on the saved
            // position; with timeTakenDuringLerp at 1, the card is halfway after half a second.
            m_Undo_Carte_Translate.transform.position = Vector3.Lerp(_startPosition, _endPosition, percentageComplete);
            if (percentageComplete >= 1.0f && m_Undo_Carte_Translate)
            {
                _isLerping = false;
                m_bUndoOldCarte = false;
                m_bCanUndoOldCarte = false;
                start_Main();
            }
        }
    }

    void startLerping()
    {
        _isLerping = true;
        _timeStartedLerping = Time.time;

        _startPosition = m_Carte_Translate.transform.position;
        _endPosition = m_Carte_Reference.transform.position;
    }

    void updateLerping()
    {
        if (_isLerping)
        {
            float timeSinceStarted = Time.time - _timeStartedLerping;
            float percentageComplete = timeSinceStarted / timeTakenDuringLerp;

            m_Carte_Translate.transform.position = Vector3.Lerp(_startPosition, _endPosition, percentageComplete);

            if (percentageComplete >= 1.0f)
            {
                Carte carte = m_Carte_Translate.GetComponent<Carte>();
                if ( carte)
                {
                    // On arrival the taken card's value and sprite set become the reference's, and
                    // the card itself is hidden.
                    m_CurrentIndice = carte.IndiceCarte;
                }

                ChangeSpriteRef(m_CurrentIndice, carte.m__RandomCarte);
                m_Carte_Translate.SetActive(false);

                _isLerping = false;
                m_Carte_Translate = null;

                // Verif last carte
                bool NoMoreCarte = true;
                // The round is won when no card under this object is still live; otherwise play
                // returns to Main.
                for (int i = 0; i < transform.childCount; i++)
                {
                    Carte _carte = this.transform.GetChild(i).gameObject.GetComponent<Carte>();

                    if (_carte)
                    {
                        if (_carte.LIVE)
                        {
                            NoMoreCarte = false;
                        }
                    }
                }

                if (!NoMoreCarte)
                {
                    start_Main();
                }
                else
                {
                    m_isSucess = true;
                    start_End();
                }

            }
        }
    }

    /// <summary>
    /// Sets the reference card sprite: types 0, 1 and 2 pick the three named lists, and anything
    /// else picks SpriteList. Nothing changes when SpriteList is empty or the reference renderer
    /// has no sprite yet.
    /// </summary>
    void ChangeSpriteRef(int _indice, int _IndiceTypeCarte = 0)
    {
        if (m_RefCarte_Script.SpriteList.Count != 0)
        {
            SpriteRenderer spriteRenderer = m_Carte_Reference.GetComponent<SpriteRenderer>();

            if (spriteRenderer.sprite != null)
            {

                switch (_IndiceTypeCarte)
                {
                    case 0:
                        spriteRenderer.sprite = m_RefCarte_Script.SpriteList_siofs[_indice];
                        break;
                    case 1:
                        spriteRenderer.sprite = m_RefCarte_Script.SpriteList_zlayaf[_indice];
                        break;
                    case 2:
                        spriteRenderer.sprite = m_RefCarte_Script.SpriteList_Zrawat[_indice];
                        break;
                    default:
                        spriteRenderer.sprite = m_RefCarte_Script.SpriteList[_indice];
                        break;
                }

                
            }

        }
    }


    void ChangeIndice()
    {

        // Clicking the pile with no draws left ends the round as a failure, even if a move remains
        // on the board.
        if ( NombredeCarte == 0)
        {
            m_isSucess = false;
            start_End();
            return;
        }

        EventManager.Instance.PostNotification(EVENT_TYPE.SOUNDS_PLAYCARTE, this, -1);

        Carte OpenCarte = null;
        if (m_bOldCurrentIndice)
        {
            // In replay each draw steps to the next saved value, costing a draw and ScorePerdu. At
            // the last saved value, a click only plays the sound. Replayed values always use
            // sprite set 0.
            if (m_IndOldCurrentIndice < (OldCurrentIndice.Count - 1))
            {

                m_bCanUndoOldCarte = false;
                NombredeCarte--;
                m_IndOldCurrentIndice++;

                if ( Score >= ScorePerdu)
                {
                    Score -= ScorePerdu;
                }

                if (m_RefCarte_Script.SpriteList.Count != 0)
                {
                    // Setting the untaken mark to the shown value lets the first take on it drop
                    // it from the replay list.
                    m_CurrentIndiceOld = m_CurrentIndice = OldCurrentIndice[m_IndOldCurrentIndice];
                    ChangeSpriteRef(m_CurrentIndice, 0);
                    Debug.Log("CurrentIndice::" + m_CurrentIndice.ToString());
                }
            }
        }
        else
        {
            if (m_NombredeCarte > 0)
            {
                m_bCanUndoOldCarte = false;
                NombredeCarte--;

                if (Score >= ScorePerdu)
                {
                    Score -= ScorePerdu;
                }

                // The outgoing reference is saved for replay only if no card was taken on it since
                // it was drawn.
                if (m_CurrentIndiceOld == m_CurrentIndice)
                {
                    OldCurrentIndice.Add(m_CurrentIndice);
                    Debug.Log("Old One CurrentIndice::" + m_CurrentIndice.ToString());
                }

                if (m_RefCarte_Script.SpriteList.Count != 0)
                {
                    int NombreCarte = 0;
                    for (int i = 0; i < transform.childCount; i++)
                    {
                        Carte _carte = this.transform.GetChild(i).gameObject.GetComponent<Carte>();

                        if (_carte)
                        {
                            if (_carte.LIVE && !_carte.BLOCKED)
                            {
                                OpenCarte = _carte;
                                NombreCarte++;
                            }
                        }
                    }

                    // Counts draws made while exactly one card is open. OpenCarte is the last
                    // open card found.
                    if (NombreCarte == 1)
                    {
                        m_EssaiUneSeuleCarte++;
                    }

                    int NextIndice = 0;
                    // After two or more such draws, one draw in three gives the open card's value
                    // plus one, wrapping from the last sprite index to 0, so that card becomes
                    // takeable. With 12 sprites, open card 7 gives 8 and open card 11 gives 0.
                    // Other draws pick any value except the current one.
                    if (OpenCarte && m_EssaiUneSeuleCarte >=2)
                    {
                        if (Random.Range(0, 3) == 1)
                        {
                            if ( OpenCarte.m_IndiceCarte == m_RefCarte_Script.SpriteList.Count - 1)
                            {
                                NextIndice = 0;
                            }
                            else
                            {
                                NextIndice = OpenCarte.m_IndiceCarte + 1;
                            }


                        }
                        else
                        {
                            NextIndice =  Random.Range(0, m_RefCarte_Script.SpriteList.Count);
                            while (NextIndice == m_CurrentIndice)
                            {
                                NextIndice = Random.Range(0, m_RefCarte_Script.SpriteList.Count);
                            }
                        }
                    }
                    else
                    {
                        NextIndice = Random.Range(0, m_RefCarte_Script.SpriteList.Count);
                        while (NextIndice == m_CurrentIndice)
                        {
                            NextIndice = Random.Range(0, m_RefCarte_Script.SpriteList.Count);
                        }
                    }
                    m_CurrentIndice = NextIndice;
                    // The new reference starts as untaken, so the next draw saves it unless a take
                    // happens first.
                    m_CurrentIndiceOld = m_CurrentIndice;
                    int _RandomCarte = Random.Range(0, 4);
                    ChangeSpriteRef(m_CurrentIndice, _RandomCarte);
                }

            }
        }
    }

    /// <summary>
    /// Buys five more draws for ScorePerduPourPlusDeCarte points, leaves replay mode and deals a
    /// fresh reference value different from the current one.
    /// </summary>
    public void PlusDeCarte()
    {

        m_EssaiUneSeuleCarte = 0;

        Score -= ScorePerduPourPlusDeCarte;

        if ( m_ButtonMore5 != null)
        {
                m_ButtonMore5.SetActive(false);
        }
        if (m_ButtonRestartCarte != null)
        {
            m_ButtonRestartCarte.SetActive(false);
        }

        m_bOldCurrentIndice = false;
        NombredeCarte += 5;

        if (m_RefCarte_Script.SpriteList.Count != 0)
        {
            int NextIndice = Random.Range(0, m_RefCarte_Script.SpriteList.Count);
            while (NextIndice == m_CurrentIndice)
            {
                NextIndice = Random.Range(0, m_RefCarte_Script.SpriteList.Count);
            }
            m_CurrentIndice = NextIndice;
            m_CurrentIndiceOld = m_CurrentIndice;
            int _RandomCarte = Random.Range(0, 4);
            ChangeSpriteRef(m_CurrentIndice, _RandomCarte);
        }

    }

    public void RestartOldCarte()
    {
        // With no saved reference there is nothing to replay.
        if (OldCurrentIndice.Count == 0)
        {
            return;
        }
        if (m_ButtonMore5 != null)
        {
            m_ButtonMore5.SetActive(false);
        }
        if (m_ButtonRestartCarte != null)
        {
            m_ButtonRestartCarte.SetActive(false);
        }

        // The first saved value is shown at once, so one draw is left for each later value: 4
        // saved values give 3 draws.
        NombredeCarte = OldCurrentIndice.Count-1;
        m_bOldCurrentIndice = true;
        m_IndOldCurrentIndice = 0;

        if (m_RefCarte_Script.SpriteList.Count != 0)
        {
            m_CurrentIndiceOld = m_CurrentIndice = OldCurrentIndice[m_IndOldCurrentIndice];
            int _RandomCarte = Random.Range(0, 4);

            ChangeSpriteRef(m_CurrentIndice, _RandomCarte);
            Debug.Log("CurrentIndice::" + m_CurrentIndice.ToString());
        }
    }

    public void UndoOldCarte()
    {
        EventManager.Instance.PostNotification(EVENT_TYPE.SOUNDS_PLAYCLICK, this, -1);
        // Only records the request; update_Main starts the undo when it is allowed.
        m_bUndoOldCarte = true;
    }

}
