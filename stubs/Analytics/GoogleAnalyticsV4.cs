// Stand-in for Google Analytics V4: an instance that always exists (on a kept object, made on first use) and logs nothing.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    static GoogleAnalyticsV4 current;

    public static GoogleAnalyticsV4 instance
    {
        get
        {
            if (!current)
            {
                GameObject holder = new GameObject("GoogleAnalyticsV4");
                DontDestroyOnLoad(holder);
                current = holder.AddComponent<GoogleAnalyticsV4>();
            }
            return current;
        }
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
    }
}
