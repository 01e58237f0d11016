/*
 * Sends short and long toast messages to the current Android activity through the UnityPlayer
 * class. The other public calls are empty. The attribute class only marks methods and ignores its
 * type argument.
 */
using UnityEngine;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(System.Type type) { }
}

public class NativeFeatues : MonoBehaviour
{
    /// <summary>
    /// Shared by every instance; set in Awake, so the toast calls need Awake to have run first.
    /// </summary>
    static AndroidJavaClass nativeJavaClass;

    public static NativeFeatues inst;

    /// <summary>
    /// The toasts go to the activity; the other calls are empty and return with no effect.
    /// </summary>
    void Awake()
    {
        inst = this;
        nativeJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    }

    public void ShowShortToast(string mes)
    {
        // Calls a Java method with this name on the current activity, so the activity has to
        // define it.
        nativeJavaClass.GetStatic<AndroidJavaObject>("currentActivity").Call("ShowShortToast", mes);
    }

    public void ShowLongToast(string mes)
    {
        nativeJavaClass.GetStatic<AndroidJavaObject>("currentActivity").Call("ShowLongToast", mes);
    }

    public void ShowAlertDialog()
    {
    }

    public void Share()
    {
    }

    public void OpenCamera()
    {
    }

    public void SendNotification()
    {
    }
}
