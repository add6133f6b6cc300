// Stand-in for the ad service: ShowAd plays a stand-in ad to its end and raises AdFinished(true).
using UnityEngine;

public class AdManager : SceneSingleton<AdManager>
{
    public event System.Action<bool> AdFinished;

    public void ShowAd(string placement)
    {
        Debug.Log("Ad shown to its end");
        if (AdFinished != null) AdFinished(true);
    }
}
