using UnityEngine;

/// <summary>
/// The constructor ignores its argument; the attribute only marks methods.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(System.Type type) { }
}

public class NativeFeatues : MonoBehaviour
{
    static AndroidJavaClass nativeJavaClass;

    public static NativeFeatues inst;

    /// <summary>
    /// Every body in this class is empty, so these calls return with no effect.
    /// </summary>
    void Awake()
    {
    }

    public void ShowShortToast(string mes)
    {
    }

    public void ShowLongToast(string mes)
    {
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
