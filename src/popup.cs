/*
 * A popup for a locked effect, styled from Resources by its colour setting. Init records which
 * effect was asked for and shows the panel. The "do" button hides it and opens a rewarded video
 * whose reward unlocks that effect through MainController. The close button only hides it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class popup : MonoBehaviour
{
    public ColorPopUp PopUpColor;
    public Button do_;
    public Button close_;
    public Text DescriptionText;
    public GameObject bg_;
    public static popup inst;
    public int tempName;
    GameObject temp_obj;
    public GameObject StatObj;
    void Awake()
    {
        inst = this;
    }
    void Start()
    {
        // Sprites come from "Popup/<enum name>/do", "close" and "bg", so each ColorPopUp value
        // needs such a folder.
        do_.GetComponent<Image>().sprite = Resources.Load<Sprite>("Popup/" + PopUpColor.ToString() + "/do");
        close_.GetComponent<Image>().sprite = Resources.Load<Sprite>("Popup/" + PopUpColor.ToString() + "/close");
        bg_.GetComponent<Image>().sprite = Resources.Load<Sprite>("Popup/" + PopUpColor.ToString() + "/bg");
        // White text for the default colour value, black for any other.
        DescriptionText.color = PopUpColor != default(ColorPopUp) ? Color.black : Color.white;
        do_.onClick.AddListener(() => {
            SoundController.Instance.Play("click");
            StatObj.SetActive(false);
            // A rewarded video unlocks the effect this popup was opened for.
            Constant.instance.videoRewarded.RemoveAllListeners();
            // The lambda reads tempName and temp_obj when the reward fires, so it uses the values
            // from the latest Init.
            Constant.instance.videoRewarded.AddListener(() => MainController.instnance.Unlock(tempName, temp_obj));
            Constant.instance.openVideo();
        });
        close_.onClick.AddListener(() => {
            SoundController.Instance.Play("click");
            StatObj.SetActive(false);
        });
    }
    /// <summary>
    /// Shows the popup for a locked effect; "do" asks for the rewarded video, close only hides it.
    /// </summary>
    public void Init(int index, GameObject effect_object)
    {
        
        tempName = index;
        temp_obj = effect_object;
        StatObj.SetActive(true);
    }
    private void Update()
    {
        
    }
}
