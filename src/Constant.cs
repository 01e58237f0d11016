/*
 * Bridges the game to the Android activity. Each method looks up UnityPlayer.currentActivity and
 * forwards to a Java method, and does nothing when no activity is returned. Awake publishes the
 * component through the static instance, so callers such as MyReward and RewardNode need this
 * object's Awake to have run first. The three getters cache the Java answer in fields, and return
 * the field defaults when no activity is available. videoRewarded is the event that RewardNode
 * raises when a reward callback arrives.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using UnityEngine.UI;

public class Constant : MonoBehaviour {
    /// <summary>
    /// Set in Awake; the Awake of a later Constant replaces it.
    /// </summary>
    public static Constant instance;
    /// <summary>
    /// Last value from getStatus; it stays 0 until a Java answer arrives.
    /// </summary>
    public int nStatus = 0;
    public bool bReward = true;
    public bool bJiFei = true;
    public bool ShowVideo;

    public UnityEvent videoRewarded;
    void Awake(){
    	instance = this;
    	Debug.Log("Constant Start");
    	// Created here when the serializer left it null, so Invoke and AddListener from other
    	// scripts have an object to act on.
    	if(videoRewarded == null){
    		videoRewarded = new UnityEvent();
    	}
    }
    void Start () {
    	
    }

    public int getStatus(){
    	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if(jo != null){
	        // CallStatic runs a static Java method on the activity's class, unlike the instance
	        // Call used by the action methods below.
	        nStatus = jo.CallStatic<int>("getStatus");
	    }
	    return nStatus;
    }

    public bool getReward(){
    	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if(jo != null){
	        bReward = jo.CallStatic<bool>("getReward");
	    }
	    return bReward;
    }

    public bool getJiFei(){
    	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if(jo != null){
	        bJiFei = jo.CallStatic<bool>("getJiFei");
	    }
	    return bJiFei;
    }

    void Update () {
        
    }

    public void exit(){
    	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if(jo != null){
            jo.CallStatic("exit");
        }
    }

    public void openVideo(){
    	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if(jo != null){
            jo.Call("openVideo");
        }
    }

    /// <summary>
    /// num defaults to 0 and is passed unchanged to the Java openInsert.
    /// </summary>
    public void openInsert(int num = 0){
    	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if(jo != null){
            jo.Call("openInsert" , num);
        }
    }

    public void openBanner(){
    	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if(jo != null){
        	// setScene is sent before the banner call, with 1 here and 0 in destroyBanner, so the
        	// Java side already has the new value when the banner method runs.
        	jo.Call("setScene" , 1);
            jo.Call("openBanner");
        }
    }

    public void destroyBanner(){
    	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if(jo != null){
        	jo.Call("setScene" , 0);
            jo.Call("destroyBanner");
        }
    }

    public void budan(){
    	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if(jo != null){
            jo.Call("init2");
        }
    }

    public void pay(int num){
    	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if(jo != null){
            jo.Call("pay", num);
        }
    }

    public void gameOver(){
    	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if(jo != null){
            jo.Call("gameOver");
        }
    }

    public void changeState(int num){
    	// Logged before forwarding, even when no activity is found.
    	Debug.Log(num);
    	AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if(jo != null){
            jo.Call("changeState" , num);
        }
    }
}
