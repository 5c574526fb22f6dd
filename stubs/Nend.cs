// Stand-in for the nend ad SDK (NendAdBanner, NendAdIcon): showing or hiding an ad prints one line.
using UnityEngine;

public class NendAdBanner : MonoBehaviour
{
    public void Show()
    {
        UnityEngine.Engine.Print("[ad] nend banner " + gameObject.name + " show");
    }

    public void Hide()
    {
        UnityEngine.Engine.Print("[ad] nend banner " + gameObject.name + " hide");
    }
}

public class NendAdIcon : MonoBehaviour
{
    public void Show()
    {
        UnityEngine.Engine.Print("[ad] nend icon " + gameObject.name + " show");
    }

    public void Hide()
    {
        UnityEngine.Engine.Print("[ad] nend icon " + gameObject.name + " hide");
    }
}
