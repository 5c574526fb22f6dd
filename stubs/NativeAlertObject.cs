// Stand-in for NativeAlertObject (native alert dialog plugin): the alert is printed.
public static class NativeAlertObject
{
    public static void ShowAlert(string message)
    {
        UnityEngine.Engine.Print("[alert] " + message);
    }
}
