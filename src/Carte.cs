/*
 * Drives one card on the board: the value it shows, which of four sprite sets draws that value,
 * and whether it is hidden and unclickable because a card covering it is still in play. The card
 * is blocked while any object in MyObjects carries a live Carte. It rechecks this at start and
 * whenever a CARTE_VALIDE_CHOISI event arrives, so taking or restoring one card updates the cards
 * under it. The manager reads IndiceCarte and m__RandomCarte, flips LIVE on a take or an undo, and
 * calls ChangeSprite to deal values.
 */
using UnityEngine;

public class Carte : MonoBehaviour, IListener
{
    private GameManager     m_GameManager;
    private RefCarte_Script m_RefCarte_Script;
    private GameObject      m_Carte_Reference;


    // RND
    public int              m__RandomCarte;

    public int              m_IndiceCarte;

    /// <summary>
    /// False once the card has been taken, so the cards it covers stop counting it as a blocker.
    /// </summary>
    public bool             isLive  = true;
    public bool             isBlocked = false;

    /// <summary>
    /// Objects covering this card; any of them carrying a live Carte blocks it.
    /// </summary>
    public GameObject[]     MyObjects;

    public int  IndiceCarte
    {
        get
        {
            return m_IndiceCarte;
        }
    }

    public bool LIVE
    {
        get
        {
            return isLive;
        }
        set
        {
            isLive = value;
        }
    }

    public bool BLOCKED
    {
        get
        {
            return isBlocked;
        }
        set
        {
            isBlocked = value;
            // Hiding also disables the BoxCollider so the manager's raycast can no longer hit the
            // card. Unhiding redraws the value from the stored set and re-enables the collider. An
            // object with no SpriteRenderer is left unchanged.
            if (isBlocked)
            {
                if (GetComponent<SpriteRenderer>())
                {
                    GetComponent<SpriteRenderer>().sprite = m_RefCarte_Script.SpriteHide;
                    GetComponent<BoxCollider>().enabled = false;
                }
            }
            else
            {
                if (GetComponent<SpriteRenderer>())
                {
                    switch (m__RandomCarte)
                    {
                        case 0:
                            GetComponent<SpriteRenderer>().sprite = m_RefCarte_Script.SpriteList_siofs[m_IndiceCarte];
                            break;
                        case 1:
                            GetComponent<SpriteRenderer>().sprite = m_RefCarte_Script.SpriteList_zlayaf[m_IndiceCarte];
                            break;
                        case 2:
                            GetComponent<SpriteRenderer>().sprite = m_RefCarte_Script.SpriteList_Zrawat[m_IndiceCarte];
                            break;
                        default:
                            GetComponent<SpriteRenderer>().sprite = m_RefCarte_Script.SpriteList[m_IndiceCarte];
                            break;
                    }
                    GetComponent<BoxCollider>().enabled = true;
                }

            }
            
        }
    }

    void Start()
    {
        if (m_GameManager == null)
        {
            GameObject obj = GameObject.Find("Root");

            if (obj != null)
            {
                m_GameManager = obj.GetComponent<GameManager>();
            }
        }

        if (m_Carte_Reference == null)
        {
            m_Carte_Reference = GameObject.Find("Carte Reference");
            if (m_Carte_Reference == null)
            {
                Debug.LogError("Carte Reference not FOUND");
            }
            m_RefCarte_Script = m_Carte_Reference.GetComponent<RefCarte_Script>();
        }

        // ChangeSprite only draws once m_GameManager is found, so this call with the stored value
        // still gives the card its sprite if its value was set earlier.
        ChangeSprite(m_IndiceCarte);
        CheckBlockedCarte();

        EventManager.Instance.AddListener(EVENT_TYPE.CARTE_VALIDE_CHOISI, this);
    }


    // Update is called once per frame
    void Update()
    {
    }


    public void ChangeSprite(int _Indice)
    {
        m_IndiceCarte = _Indice;

        if (m_GameManager != null )
        {
            SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();

            // Integer Random.Range excludes the upper bound, so the roll is 0 to 3 and 3 falls
            // through to SpriteList. Only a card that already shows a sprite is redrawn.
            if (spriteRenderer.sprite != null)
            {
                m__RandomCarte = Random.Range(0, 4);
                switch (m__RandomCarte) { 
                    case 0:
                        spriteRenderer.sprite = m_RefCarte_Script.SpriteList_siofs[_Indice];
                        break;
                    case 1:
                        spriteRenderer.sprite = m_RefCarte_Script.SpriteList_zlayaf[_Indice];
                    break;
                    case 2:
                        spriteRenderer.sprite = m_RefCarte_Script.SpriteList_Zrawat[_Indice];
                        break;
                    default :
                        spriteRenderer.sprite = m_RefCarte_Script.SpriteList[_Indice];
                        break;


                }
            }
            // A blocked card stays hidden whatever value it was just given.
            if ( isBlocked)
            {
                GetComponent<SpriteRenderer>().sprite = m_RefCarte_Script.SpriteHide;
            }
        }
    }


    // la carte est valide
    public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Param = null)
    {
        switch (Event_Type)
        {
            case EVENT_TYPE.CARTE_VALIDE_CHOISI:
                // Any take or undo anywhere on the board makes every card recheck its cover; the
                // instance ID in Param is not used for that.
                OnCarteValide(Sender, (int)Param);
                break;
        }

    }

    private void OnCarteValide(Component Sender, int instanceID)
    {
        CheckBlockedCarte();
    }

    public void LaunchVibration()
    {
        GetComponent<Animator>().Play("Vibration");
    }

    private void CheckBlockedCarte()
    {
        bool _cartelive = false;
        // Example: with two covering cards, one taken and one live, this card stays blocked. An
        // empty MyObjects leaves it unblocked, and objects without a Carte are ignored.
        foreach (GameObject obj in MyObjects)
        {
            Debug.Log(" CHECK");
            Carte car = obj.GetComponent<Carte>();
            if (car && car.LIVE)
            {
                _cartelive = true;
            }
        }

        if (_cartelive)
        {
            BLOCKED = true;
        }
        else
        {
            BLOCKED = false;
        }

    }
}
