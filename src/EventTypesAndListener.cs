/*
 * Defines the message kinds that pass through the event system and the callback that receivers
 * implement. Each EVENT_TYPE member has an explicit integer value. IListener.OnEvent receives the
 * event kind, the Component that posted it and an optional untyped payload, which the receiver
 * must cast itself.
 */
using UnityEngine;

// All the different type of message
public enum EVENT_TYPE
{
    // GLOBAL EVENT
    GAME_INIT           = 0,
    GAME_END            = 1,
    MAP_QUIT            = 2,
    MAP_JustWin         = 3,
    MAP_Win             = 4,
    MAP_WinStars        = 5,
    RECAP_SHOW          = 6,

    AMMO_CHANGE         = 7,
    HEALTH_CHANGE       = 8,
    BUTTON_CLICKED      = 9,
    BACKBUTTON_CLICKED  = 10,
    PLAYBUTTON_CLICKED  = 11,
    DEAD                = 12,

    CARTE_VALIDE_CHOISI = 13,

    NOTE_CHANGE         = 14,
    VIE_CHANGE          = 15,


    ADMOD_REQUESTBANNER     = 16,
    ADMOD_HIDEBANNER        = 17,
    ADMOD_SHOWBANNER        = 18,
    ADMOD_REQUESTINTERSTITIALDEFAULT   = 19,
    ADMOD_SHOWINTERSTITIAL  = 20,
    ADMOD_SHOWINTERSTITIAL_Opened = 21,
    ADMOD_SHOWINTERSTITIAL_Closed = 22,
    ADMOD_REQUESTINTERSTITIAL = 23,

    FACEBOOK_CONNECT_DONE     = 24,
    FACEBOOK_CONNECT_ERROR    = 25,
    FACEBOOK_SHARE_DONE       = 26,
    FACEBOOK_SHARE_ERROR      = 27,

    SOUNDS_PLAYCLICK          = 28,
    SOUNDS_PLAYCARTE          = 29,
    SOUNDS_PLAYGOOD           = 30,
    SOUNDS_PLAYBAD            = 31,
    SOUNDS_MNG_PLAY           = 32,
    SOUNDS_MNG_PAUSE          = 33,

}

// Interface which every listener must imlement to listen event they are interested into
public interface IListener
{
    /// <summary>
    /// Param defaults to null. A receiver that casts it to a value type, as MapManager does with
    /// (int)Param for RECAP_SHOW, needs the sender to pass a boxed value of that exact type.
    /// </summary>
    void OnEvent(EVENT_TYPE Event_Type, Component Sender, object Param = null);
}
