/*
 * On a Russian system, replaces the Text with text_ru, turning each NEWLINE marker into a line
 * break.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizeText : MonoBehaviour 
{
    public string text_ru;

	void Awake () {
        if (Application.systemLanguage.ToString() == "Russian"){
            GetComponent<Text>().text = text_ru.Replace("NEWLINE","\n");
        }

    }
}
