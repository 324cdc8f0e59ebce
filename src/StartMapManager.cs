/*
 * Drives the start screen. It initialises GameInfo and the ad manager, posts the ad requests, sets
 * the sound toggle icon from the stored audio setting and handles the menu buttons. Each button
 * posts SOUNDS_PLAYCLICK before doing its other work, which is posting a further event, opening an
 * external page, or showing or hiding the help panel. m_OptionSoundisOn is read from GameInfo once
 * in Start; after that, only AudioButton flips it, posting SOUNDS_MNG_PAUSE or SOUNDS_MNG_PLAY to
 * match.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Runtime;

public class StartMapManager : MonoBehaviour {
    /// <summary>
    /// Optional: every use is guarded by a null check, so the icon is simply not updated when this
    /// is unassigned. When assigned, it must carry an Image component, because
    /// GetComponent&lt;Image&gt;() is used without a check.
    /// </summary>
    public GameObject GO_SoundOnOff;
    public Sprite SoundOn;
    public Sprite SoundOff;
    /// <summary>
    /// Optional in the same way; without it, the help buttons only play the click sound.
    /// </summary>
    public GameObject GroupHelpMessage;

    /// <summary>
    /// The default of true is overwritten in Start from GameInfo.Instance.AudioMNGPlay.
    /// </summary>
    private bool m_OptionSoundisOn = true;


    void Awake()
    {
        GameInfo.Instance.Init();
    }

    // Use this for initialization
    void Start ()
    {
        Debug.Log("StartMapManager::Start");

        // Demande de bannière et de popup pub
        AdModManager.Instance.Init();
        // AdModManager.Init runs before the three ad posts, which go out in order: banner request,
        // banner show, then interstitial request, each with -1 as the payload.
        EventManager.Instance.PostNotification(EVENT_TYPE.ADMOD_REQUESTBANNER, this, -1);
        EventManager.Instance.PostNotification(EVENT_TYPE.ADMOD_SHOWBANNER, this, -1);
        EventManager.Instance.PostNotification(EVENT_TYPE.ADMOD_REQUESTINTERSTITIALDEFAULT, this, -1);

        // Gestion sound
        m_OptionSoundisOn = GameInfo.Instance.AudioMNGPlay;
        // Start only mirrors the stored setting in the icon. It posts neither SOUNDS_MNG_PLAY nor
        // SOUNDS_MNG_PAUSE.
        if( m_OptionSoundisOn == true )
        {
            if (GO_SoundOnOff)
            {
                Image image = GO_SoundOnOff.GetComponent<Image>();
                image.sprite = SoundOn;
            }
        }
        else
        {
            if (GO_SoundOnOff)
            {
                Image image = GO_SoundOnOff.GetComponent<Image>();
                image.sprite = SoundOff;
            }
        }

    }
    
    // Update is called once per frame
    void Update () {
	
	}

    #region Buttons

    public void StartButton()
    {
        Debug.Log("StartMapManager::StartButton");
        EventManager.Instance.PostNotification(EVENT_TYPE.SOUNDS_PLAYCLICK, this, -1);

        // PLAYBUTTON_CLICKED carries payload 0, and the analytics event logs the same 0 as its
        // value.
        EventManager.Instance.PostNotification(EVENT_TYPE.PLAYBUTTON_CLICKED, this, 0);

        GoogleAnalyticsManager.Instance.logEvent("game", "GameManager", "StartButton", 0);
    }

    public void PlusDeButton()
    {
        EventManager.Instance.PostNotification(EVENT_TYPE.SOUNDS_PLAYCLICK, this, -1);

        Debug.Log("StartMapManager::PlusDeButton");
        // This button and the three after it follow one pattern: click sound, log line, then a
        // fixed external address opened through Application.OpenURL.
        Application.OpenURL("https://play.google.com/store/apps/developer?id=ElbeviaStudio");
    }

    public void FaceBookButton()
    {
        EventManager.Instance.PostNotification(EVENT_TYPE.SOUNDS_PLAYCLICK, this, -1);

        Debug.Log("StartMapManager::FaceBookButton");
        Application.OpenURL("https://www.facebook.com/ElbeviaStudios");
    }

    public void WebButton()
    {
        EventManager.Instance.PostNotification(EVENT_TYPE.SOUNDS_PLAYCLICK, this, -1);

        Debug.Log("StartMapManager::WebButton");
        Application.OpenURL("https://wanlystudios.wordpress.com/");
    }

    public void RateButton()
    {
        EventManager.Instance.PostNotification(EVENT_TYPE.SOUNDS_PLAYCLICK, this, -1);

        Debug.Log("StartMapManager::RateButton");
        Application.OpenURL("market://details?id=com.ElbeviaStudios.RondaTriPeaks");
    }

    public void AudioButton()
    {
        EventManager.Instance.PostNotification(EVENT_TYPE.SOUNDS_PLAYCLICK, this, -1);

        Debug.Log("StartMapManager::AudioButton");
        // Flips the flag and swaps the icon to match. It posts SOUNDS_MNG_PAUSE when sound was on
        // and SOUNDS_MNG_PLAY when it was off.
        if (m_OptionSoundisOn == true)
        {
            m_OptionSoundisOn = false;
            if (GO_SoundOnOff)
            {
                Image image = GO_SoundOnOff.GetComponent<Image>();
                image.sprite = SoundOff;
            }
            EventManager.Instance.PostNotification(EVENT_TYPE.SOUNDS_MNG_PAUSE, this, -1);
        }
        else
        {
            m_OptionSoundisOn = true;
            if (GO_SoundOnOff)
            {
                Image image = GO_SoundOnOff.GetComponent<Image>();
                image.sprite = SoundOn;
            }
            EventManager.Instance.PostNotification(EVENT_TYPE.SOUNDS_MNG_PLAY, this, -1);
        }
    }

    public void OnHelpButtonClicked()
    {
        EventManager.Instance.PostNotification(EVENT_TYPE.SOUNDS_PLAYCLICK, this, -1);

        // Help shows the panel and OK_Help hides the same panel, so calling either twice in a row
        // has no further effect.
        if( GroupHelpMessage )
        {
            GroupHelpMessage.SetActive(true);
        }
    }

    
    public void OnOK_HelpButtonClicked()
    {
        EventManager.Instance.PostNotification(EVENT_TYPE.SOUNDS_PLAYCLICK, this, -1);

        if (GroupHelpMessage)
        {
            GroupHelpMessage.SetActive(false);
        }
    }

    #endregion //Buttons
}
