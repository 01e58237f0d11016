/*
 * Draws TimeLine values as vertical spikes on a LineRenderer at z 50. Each entry takes three
 * points sharing one x, spaced 20/n apart. Only the middle point gets y from dbValue. Start must
 * run before GenerateLT, since it fetches the renderer.
 */
using System.Collections.Generic;
using UnityEngine;

public class LineGeneration : MonoBehaviour {
    private LineRenderer lr;
    enum PosToDot {left , Midl , Right }
    public bool isDown;

    // Use this for initialization
    void Start () {
        lr = GetComponent<LineRenderer>();
    }

    public void GenerateLT(List<TimeLine> tlList)
    {
        // For an empty list this is zero, so the loop never runs and the infinite step goes
        // unused.
        lr.positionCount = tlList.Count * 3;

        float xPos = -10;
        // For example, n = 2 gives step 10, so the x values are 0,0,0 then 10,10,10.
        float step = 20.0f / tlList.Count;
        PosToDot ptd = PosToDot.left;
        int iter = 0;
        for(int i = 0; i< lr.positionCount; i++)
        {
            Vector3 NewPos = lr.GetPosition(i);
            if (ptd == PosToDot.left)
            {
                xPos += step;
                ptd = PosToDot.Midl;
            }
            else if (ptd == PosToDot.Midl)
            {
                // Scaled by -1.5 when isDown, else 3; the outer points keep their earlier y.
                NewPos.y = tlList[iter].dbValue * (isDown ? -1.5f : 3);
                ptd = PosToDot.Right;
                iter++;
            }
            else
                ptd= PosToDot.left;
            NewPos.x = xPos;
            NewPos.z = 50;
            lr.SetPosition(i, NewPos);
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
