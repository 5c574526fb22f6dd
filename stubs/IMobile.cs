// Stand-in for the i-mobile ad SDK (IMobileSdkAdsUnityPlugin): each call prints one line;
// no ad is ever ready, so no imobileSdkAds* callback is sent back.
public static class IMobileSdkAdsUnityPlugin
{
    public static void addObserver(string gameObjectName)
    {
        UnityEngine.Engine.Print("[ad] i-mobile addObserver " + gameObjectName);
    }

    public static void register(string publisherId, string mediaId, string spotId)
    {
        UnityEngine.Engine.Print("[ad] i-mobile register " + publisherId + " " + mediaId + " " + spotId);
    }

    public static void start(string spotId)
    {
        UnityEngine.Engine.Print("[ad] i-mobile start " + spotId);
    }

    public static void show(string spotId)
    {
        UnityEngine.Engine.Print("[ad] i-mobile show " + spotId);
    }
}
