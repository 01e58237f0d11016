/*
 * Marks a button as selected by setting its Image alpha to 255, or near-invisible at 1/255, and
 * shows or hides its lock object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class effect_button : MonoBehaviour {

    public Sprite Selected;
    public Sprite NotSelected;
    public GameObject lock_object;

    bool isSelected = false;

	public void SetSelected(bool selectedValue){
        // Alpha 1 rather than 0 keeps the image faintly present instead of fully transparent.
        if(selectedValue == false)
            GetComponent<Image>().color = new Color32(0xFF, 0xFF, 0xFF, 0x01);
        else
            GetComponent<Image>().color = new Color32(0xFF, 0xFF, 0xFF, 0xFF);
    }
    public void setLockStatus(bool isLock){
        lock_object.SetActive(isLock);
    }
    void Update () {
        
    }
}
