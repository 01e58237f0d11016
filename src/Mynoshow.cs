/*
 * Deactivates its own GameObject on the first Update after it becomes active.
 */
using UnityEngine;

public class Mynoshow : MonoBehaviour {
	public Mynoshow(){}
	void Start () {
	}
	void Update () {
		gameObject.SetActive(false);
	}
}
