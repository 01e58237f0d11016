using UnityEngine;

/// <summary>
/// A settings slider of the game menu; only its type is used.
/// </summary>
public class slider_changer : MonoBehaviour
{
}
