// Stand-in for the analytics plug-in (an analytics service, not rebuilt): an event hit is written to the log.
using UnityEngine;

public class Analytics
{
    public static Analytics gua = new Analytics();

    public void sendEventHit(string _category, string _action)
    {
        Debug.Log("Analytics event hit: " + _category + " " + _action);
    }
}
