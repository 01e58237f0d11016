/*
 * Holds inspector-set object lists and a layout group; Back loads the scene named Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class iOSTweaks : MonoBehaviour {
    public GameObject[] disableGameObjects;
    public GameObject[] enableGameObject;
    public VerticalLayoutGroup chooseTopPad;

    public void Back()
    {
         SceneManager.LoadScene("Start");
    }
}
