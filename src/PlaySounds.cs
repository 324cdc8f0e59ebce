/*
 * Plays one-shot sound effects and pauses or resumes audio in response to events from
 * EventManager. Start gets the AudioSource on this object and, when Loop_Sound is set, the one on
 * that object, then registers for six sound events. OnEvent routes each event to a handler. The
 * play and pause handlers update canPlay and GameInfo.Instance.AudioMNGPlay, and Start reads that
 * stored flag to restore the same state.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlaySounds : MonoBehaviour, IListener
{
    public GameObject Loop_Sound;
    public AudioClip WeaponAudio;
    public AudioClip CarteAudio;
    public AudioClip GoodAudio;
    public AudioClip BadAudio;
    private AudioSource SFX;
    private AudioSource SFX_Loop;
    /// <summary>
    /// Gates every one-shot sound; after Start it matches GameInfo.Instance.AudioMNGPlay.
    /// </summary>
    private bool canPlay = true;

    // Use this for initialization
    private void Start()
    {
        SFX = GetComponent<AudioSource>();

        if (Loop_Sound)
        {
            SFX_Loop = Loop_Sound.GetComponent<AudioSource>();
        }

        EventManager.Instance.AddListener(EVENT_TYPE.SOUNDS_PLAYCLICK, this);
        EventManager.Instance.AddListener(EVENT_TYPE.SOUNDS_PLAYCARTE, this);
        EventManager.Instance.AddListener(EVENT_TYPE.SOUNDS_PLAYGOOD, this);
        EventManager.Instance.AddListener(EVENT_TYPE.SOUNDS_PLAYBAD, this);
        EventManager.Instance.AddListener(EVENT_TYPE.SOUNDS_MNG_PLAY, this);
        EventManager.Instance.AddListener(EVENT_TYPE.SOUNDS_MNG_PAUSE, this);

        // Reads the stored flag so this component starts in whichever play or pause state was last
        // set by OnMNGPlaySound or OnMNGPauseSound.
        canPlay = GameInfo.Instance.AudioMNGPlay;
        if (canPlay)
        {
            if (SFX) SFX.UnPause();
            if (SFX_Loop) SFX_Loop.UnPause();
        }
        else
        {
            if (SFX) SFX.Pause();
            if (SFX_Loop) SFX_Loop.Pause();
        }
    }

    /// <summary>
    /// Event types outside the six registered ones fall through the switch and do nothing; Sender
    /// and Param are ignored.
    /// </summary>
    public void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Param = null)
    {
        switch (Event_Type)
        {
            case EVENT_TYPE.SOUNDS_PLAYCLICK:
                OnPlayClickSound();
                break;
            case EVENT_TYPE.SOUNDS_PLAYCARTE:
                OnPlayCarteSound();
                break;
            case EVENT_TYPE.SOUNDS_PLAYGOOD:
                OnPlayGoodSound();
                break;
            case EVENT_TYPE.SOUNDS_PLAYBAD:
                OnPlayBadSound();
                break;
            case EVENT_TYPE.SOUNDS_MNG_PLAY:
                OnMNGPlaySound();
                break;
            case EVENT_TYPE.SOUNDS_MNG_PAUSE:
                OnMNGPauseSound();
                break;
        }
    }

    private void OnPlayBadSound()
    {
        if (canPlay && SFX)
        {
            SFX.PlayOneShot(BadAudio, 1.0f);
        }
    }

    private void OnPlayGoodSound()
    {
        if (canPlay && SFX)
        {
            SFX.PlayOneShot(GoodAudio, 1.0f);
        }
    }

    private void OnPlayCarteSound()
    {
        if (canPlay && SFX)
        {
            SFX.PlayOneShot(CarteAudio, 1.0f);
        }
    }

    /// <summary>
    /// The click event plays WeaponAudio.
    /// </summary>
    private void OnPlayClickSound()
    {
        if (canPlay && SFX)
        {
            SFX.PlayOneShot(WeaponAudio, 1.0f);
        }
    }

    private void OnMNGPlaySound()
    {
        canPlay = true;
        // Storing the flag in GameInfo lets a later Start call restore it.
        GameInfo.Instance.AudioMNGPlay = true;

        if (SFX)
	    {
		    SFX.UnPause();
	    }
        if (SFX_Loop)
        {
            SFX_Loop.UnPause();
        }
    }

    private void OnMNGPauseSound()
    {
        // Pause keeps each source's playback position, so OnMNGPlaySound resumes the loop and any
        // sound already playing on SFX from where it stopped.
        canPlay = false;
        GameInfo.Instance.AudioMNGPlay = false;

        if (SFX)
        {
		    SFX.Pause();
	    }
         if (SFX_Loop)
        {
            SFX_Loop.Pause();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
