// Stand-in for InstallCheckPlugin (native check whether an app package is installed):
// no package is installed on the stand-in device.
using UnityEngine;

public class InstallCheckPlugin : MonoBehaviour
{
    public bool isInstalled(string packageName)
    {
        UnityEngine.Engine.Print("[android] InstallCheckPlugin isInstalled " + packageName + " -> false");
        return false;
    }
}
