using UnityEngine;

/// <summary>
/// Small shared helpers.
/// </summary>
public static class SFun
{
    /// <summary>
    /// Two-letter code of the system language, e.g. "ru" for Russian.
    /// </summary>
    public static string systemLangShort()
    {
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Russian: return "ru";
            case SystemLanguage.Ukrainian: return "uk";
            default: return "en";
        }
    }

    /// <summary>
    /// The object of that name under the parent, inactive ones included; null when there is none.
    /// </summary>
    public static GameObject getChildGameObject(GameObject fromGameObject, string withName)
    {
        foreach (Transform t in fromGameObject.GetComponentsInChildren<Transform>(true))
        {
            if (t.gameObject.name == withName) return t.gameObject;
        }
        return null;
    }
}
