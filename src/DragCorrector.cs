/*
 * Scales the EventSystem drag threshold with screen density: at 420 dpi it becomes 5*420/210 = 10
 * pixels.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragCorrector : MonoBehaviour {
	public int dragTH;

	public int baseTH=5;
	public int basePPI=210;

	public DragCorrector(){}
	void Start () {
		dragTH = (baseTH * ((int)Screen.dpi))/basePPI;
		EventSystem es = GetComponent<EventSystem>();
		if(es)
		{
			es.pixelDragThreshold = dragTH;
		}
	}

	void Update () {
	}
}
