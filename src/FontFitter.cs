/*
 * Sets the sibling Text's font size to the RectTransform height, truncated to whole units, either
 * once from Update or again whenever SetSize is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class FontFitter : MonoBehaviour
{
    private int height;

    private void Update()
    {
        // Zero means not yet sized; a zero layout height stays zero, so Update retries next frame.
        if (height == 0)
        {
            height = (int)GetComponent<RectTransform>().rect.height;
            if (height > 0)
            {
                GetComponent<Text>().fontSize = height;
            }
        }
    }

    public void SetSize()
    {
        height = (int)GetComponent<RectTransform>().rect.height;
        if (height > 0)
        {
            GetComponent<Text>().fontSize = height;
        }
    }
}
