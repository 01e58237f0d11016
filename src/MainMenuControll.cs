/*
 * Runs the start menu. Awake may set the "newupdate" flag that MainController reads to clear its
 * default locks. Start keeps the screen awake, wires three buttons to a click sound plus a scene
 * load or a URL, and begins an endless background slide. Escape quits.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MainMenuControll : MonoBehaviour
{
    private void Awake()
    {
        int unityElapsedTime;
        var str = PlayerPrefs.GetString("unity.player_session_elapsed_time");

        // The flag is set only when a positive session time is stored while "firststart" is still
        // 0. Because "firststart" becomes 1 right after, this can happen at most once.
        if (int.TryParse(str, out unityElapsedTime) && unityElapsedTime > 0)
        {
            if (PlayerPrefs.GetInt("firststart") == 0)
            {
                PlayerPrefs.SetInt("newupdate", 1);
            }
        }

        PlayerPrefs.SetInt("firststart", 1);
    }
    #region fields
    public string URL_PrivatePolice = "https://privacy.example/policy";
    public Button _Do;
    public Button _More;
    public Button _PrivPolice;
    private float this_pos;
    public float end_value_x = 1600;
    public float time = 60;
    public RectTransform moving_bg;
    #endregion
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        this_pos = moving_bg.GetComponent<RectTransform>().localPosition.x;
        _Do.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            SceneManager.LoadScene(2);
        });
        _More.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            Application.OpenURL("market://search?q=pub:NorriRel+Apps");
        });
        _PrivPolice.onClick.AddListener(() =>
        {
            SoundController.Instance.Play("click");
            Application.OpenURL(URL_PrivatePolice);
        });
        DO_Moving_x();
    }
    void DO_Moving_x()
    {
        // Slides to end_value_x over time seconds, back to the starting x, then calls itself
        // again, so the loop never ends.
        moving_bg.DOLocalMoveX(end_value_x, time).OnComplete(() => moving_bg.DOLocalMoveX(this_pos, time).OnComplete(DO_Moving_x));
    }

    // Update is called once per frame

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
