/*
 * Survives scene loads and relays callbacks: a reward raises Constant.videoRewarded, and a
 * purchase unlocks through MyReward on "InGameManager/Canvas" when that component exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class RewardNode : MonoBehaviour {
	public RewardNode(){}
	void Start () {
        DontDestroyOnLoad(this);
	}

    public void RewardSuccess(){
        Constant.instance.videoRewarded.Invoke();
    }

    public void buySuccess(){
        if(GameObject.Find("InGameManager/Canvas") && GameObject.Find("InGameManager/Canvas").GetComponent<MyReward>())
            GameObject.Find("InGameManager/Canvas").GetComponent<MyReward>().buySuccess();
        else{
            // Otherwise adds 3 to the stored count: a missing key starts at 0 and becomes 3, and a
            // stored 2 becomes 5.
            int nCount = PlayerPrefs.GetInt("skincount" , 0);
            nCount += 3;
            PlayerPrefs.SetInt("skincount" , nCount);
        }
    }

    void test(){
        Constant.instance.videoRewarded.RemoveAllListeners();
        Constant.instance.videoRewarded.AddListener(() =>
        {
            return;
        });
        Constant.instance.openVideo();
    }
}
