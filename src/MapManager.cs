/*
 * Records the outcome of one map and turns end-of-level button presses into map result
 * notifications. Awake initialises GameInfo, and Start then registers for RECAP_SHOW. The
 * RECAP_SHOW payload sets m_bWin, and the Quit and Restart buttons read that flag to choose which
 * notification to post. Each result button sets the public Score and WinStars before posting with
 * MapIndice as the payload, so the fields already hold this outcome's values when the notification
 * goes out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime;

public class MapManager : MonoBehaviour, IListener
{
    public int MapIndice = 0;
    public int Score = 0;
    public int WinStars = 0;

    /// <summary>
    /// Only OnRECAP_SHOW sets this flag. It stays false until a RECAP_SHOW with a non-zero payload
    /// arrives, so Quit_button and RestartLevel_button take their non-win path before any recap.
    /// </summary>
    private bool m_bWin = false;

    void Awake()
    {
        GameInfo.Instance.Init();
    }

    // Use this for initialization
    void Start()
    {
        // On écoute les messages dont on a besoin
        EventManager.Instance.AddListener(EVENT_TYPE.RECAP_SHOW, this);
    }

    // Update is called once per frame
    void Update()
    {
    }

    #region Buttons

    /// <summary>
    /// After a reported win, posts MAP_Win with Score 10 and no stars before reloading. In every
    /// case it then reloads the scene that is currently loaded.
    /// </summary>
    public void RestartLevel_button()
    {
        // Win
        if (m_bWin == true)
        {
            Debug.Log("MapManager Win button");
            Score = 10;
            WinStars = 0;
            EventManager.Instance.PostNotification(EVENT_TYPE.MAP_Win, this, MapIndice);
        }

        Application.LoadLevel(Application.loadedLevelName);
    }

    /// <summary>
    /// Plays the click sound and asks for an interstitial first. It then posts MAP_JustWin with
    /// Score 10 after a reported win, or MAP_QUIT with Score 1 otherwise. Unlike
    /// RestartLevel_button, it loads no scene itself.
    /// </summary>
    public void Quit_button()
    {
        EventManager.Instance.PostNotification(EVENT_TYPE.SOUNDS_PLAYCLICK, this, -1);
        EventManager.Instance.PostNotification(EVENT_TYPE.ADMOD_SHOWINTERSTITIAL, this, -1);

        GoogleAnalyticsManager.Instance.logEvent("game", "GameManager", "Quit_button", MapIndice);

        // Win
        if ( m_bWin == true )
        {
            Debug.Log("MapManager JustWin button");
            Score = 10;
            WinStars = 0;
            EventManager.Instance.PostNotification(EVENT_TYPE.MAP_JustWin, this, MapIndice);
        }
        // Défaite
        else
        {
            Debug.Log("MapManager Quit button");
            Score = 1;
            WinStars = 0;
            EventManager.Instance.PostNotification(EVENT_TYPE.MAP_QUIT, this, MapIndice);
        }
    }

    public void JustWin_button()
    {
        Debug.Log("MapManager JustWin button");
        Score = 10;
        WinStars = 0;
        EventManager.Instance.PostNotification(EVENT_TYPE.MAP_JustWin, this, MapIndice);
    }

    /// <summary>
    /// All three star buttons post the same MAP_WinStars event, so only WinStars and Score
    /// distinguish them. Score rises by 10 per star, from 20 for one star to 40 for three.
    /// </summary>
    public void WinOneStar_button()
    {
        Debug.Log("MapManager WinOneStar button");
        Score = 20;
        WinStars = 1;
        EventManager.Instance.PostNotification(EVENT_TYPE.MAP_WinStars, this, MapIndice);
    }

    public void WinTwoStar_button()
    {
        Debug.Log("MapManager WinTwoStar button");
        Score = 30;
        WinStars = 2;
        EventManager.Instance.PostNotification(EVENT_TYPE.MAP_WinStars, this, MapIndice);
    }

    public void WinThreeStar_button()
    {
        Debug.Log("MapManager WinThreeStar button");
        Score = 40;
        WinStars = 3;
        EventManager.Instance.PostNotification(EVENT_TYPE.MAP_WinStars, this, MapIndice);
    }

    public void _button()
    {
    }

    #endregion //Buttons

    #region Events

    public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Param = null)
    {
        switch (Event_Type)
        {
            case EVENT_TYPE.RECAP_SHOW:
                // The cast to int throws if a RECAP_SHOW sender passes null or a payload that is
                // not a boxed int.
                OnRECAP_SHOW(Sender, (int)Param);
                break;
        }
    }

    private void OnRECAP_SHOW(Component _sender, int NewValue)
    {
        Debug.Log("Object: " + gameObject.name + " Indice is: " + NewValue.ToString());
        // Any non-zero payload, for example 1 or -1, counts as a win; only 0 means defeat.
        if (NewValue == 0)
        {
            m_bWin = false;
        }
        else
        {
            m_bWin = true;
        }
    }

    #endregion //Events
}
