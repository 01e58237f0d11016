/*
 * Fills its Text from Localization at Start; unknown keys show "parse error".
 */
using UnityEngine;
using UnityEngine.UI;

public class L18n : MonoBehaviour {
	public string key;
	void Start () {
		GetComponent<Text>().text = Localization.inst.GetString(key);
	}

	void Update () {
		
	}
}
