using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows one menu of the game scene at a time.
/// </summary>
public class ScreenController : MonoBehaviour
{
    public GameObject recordMenu;
    public GameObject gameMenu;

    public IEnumerator showScreen(Enums.ScreenState state)
    {
        recordMenu.SetActive(state == Enums.ScreenState.ChooseScreen);
        gameMenu.SetActive(state == Enums.ScreenState.GameScreen);
        yield break;
    }

    /// <summary>
    /// From the effect grid back to the record screen, from there to the menu scene.
    /// </summary>
    public void Back()
    {
        if (gameMenu.activeSelf)
            StartCoroutine(showScreen(Enums.ScreenState.ChooseScreen));
        else
            SceneManager.LoadScene("Start");
    }
}
