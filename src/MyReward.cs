/*
 * Hides the lock overlay if the "unlockall" pref is 1, persists that unlock after a purchase, and
 * requests pay(0).
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class MyReward : MonoBehaviour {
	public MyReward(){}
	public GameObject lockall;
	void Start () {
		if(PlayerPrefs.GetInt("unlockall") == 1)
			lockall.SetActive(false);
		Constant.instance.budan();
	}
	public void buySuccess(){
		PlayerPrefs.SetInt("unlockall" , 1);
		lockall.SetActive(false);
	}
	public void lockAllBuy(){
    	Constant.instance.pay(0);
    }
}
