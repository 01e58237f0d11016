/*
 * Pools clones of a template GameObject under an optional parent. The constructor pre-creates size
 * inactive clones. Get hands out the first inactive one, or appends a new clone when all are
 * active. Reset deactivates them all. Callers must activate what Get returns, or the next Get
 * returns the same object.
 */
using UnityEngine;
using System.Collections.Generic;

public class GOStack  {
    /// <summary>
    /// Only grows; every clone ever made stays here.
    /// </summary>
    private List<GameObject> objects = new List<GameObject>();
    private GameObject parent;
    private GameObject template;
	// Use this for initialization
	public GOStack (GameObject parent, GameObject template, int size = 20) {
        this.parent = parent;
        this.template = template;
        for (int i = 0; i < size; i++)
        {
            objects.Add(GameObject.Instantiate(template));
            objects[i].SetActive(false);
            if (parent != null)
                objects[i].transform.SetParent(parent.transform);
        }
	}
	
    public void Reset()
    {    
        for (int i = 0; i < objects.Count; i++)
        {
            objects[i].SetActive(false);
        }
    }

    public GameObject Get()
    {
        for(int i =0; i < objects.Count; i++)
        {
            // activeSelf ignores parent state, so only the object's own flag marks it free.
            if(!objects[i].activeSelf)               
                return objects[i];
        }
        objects.Add(GameObject.Instantiate(template));
        if (parent != null)
            objects[objects.Count - 1].transform.SetParent(parent.transform);
        return objects[objects.Count - 1];
    } 
}
