// Stand-in for the analytics plug-in: no analytics server is reachable here, so each hit that it
// would send is printed. It sits on an object named GAv3, kept across scene loads.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    static GoogleAnalyticsV3 instance;

    void Awake()
    {
        // A scene loaded again brings a second copy; the first one stays.
        if (instance)
        {
            DestroyImmediate(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        System.Console.WriteLine("analytics event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
    }

    public void LogScreen(string title)
    {
        System.Console.WriteLine("analytics screen " + title);
    }

    public void LogException(string exceptionDescription, bool isFatal)
    {
        System.Console.WriteLine("analytics exception " + exceptionDescription + (isFatal ? " (fatal)" : ""));
    }

    public void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel)
    {
        System.Console.WriteLine("analytics timing " + timingCategory + " / " + timingInterval + " / " + timingName + " / " + timingLabel);
    }

    public void LogSocial(string socialNetwork, string socialAction, string socialTarget)
    {
        System.Console.WriteLine("analytics social " + socialNetwork + " / " + socialAction + " / " + socialTarget);
    }
}
