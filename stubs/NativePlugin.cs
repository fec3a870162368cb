// Stand-in for the phone's native plugin (analytics, store review prompt, quit): each call prints
// one line saying what it was asked; ApplicationQuit quits through Application.Quit.
using UnityEngine;

public static class NativePlugin
{
    public static void GASendEvent(string category, string action, string label = null, long? value = null)
    {
        Debug.Log("NativePlugin.GASendEvent " + category + " " + action + (label == null ? "" : " " + label) + (value == null ? "" : " " + value));
    }

    public static void ReviewAlert()
    {
        Debug.Log("NativePlugin.ReviewAlert");
    }

    public static void ApplicationQuit()
    {
        Debug.Log("NativePlugin.ApplicationQuit");
        Application.Quit();
    }
}
