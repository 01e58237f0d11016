/*
 * Waits one second after Start, then loads the scene at build index 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class MyLoading : MonoBehaviour {
	public MyLoading(){}
	void Start () {
		StartCoroutine("DelayToInvokeDo");
	}

	IEnumerator DelayToInvokeDo () {
        yield return new WaitForSeconds(1f);
       	SceneManager.LoadScene(1); 
    }
}
