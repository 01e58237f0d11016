/*
 * Loads the scene at build index Index when its Button is clicked or Escape is released.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BackHandler : MonoBehaviour {
	public int Index;
	void Start () {
		GetComponent<Button>().onClick.AddListener(() => {
			Back();
		});
	}

	void Back () {
		SceneManager.LoadScene(Index); 
	}

	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)){
			Back();
		}
	}
}
