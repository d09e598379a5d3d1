/*
 * On click, sets texture_border's width to the grid's cell width times its child count, plus
 * extraWidth.
 */
using UnityEngine;

public class testexpressborderwidth : MonoBehaviour {

    public UIGrid grid;

    public UITexture texture_border;

    public int extraWidth;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100),"setwidth"))
        {
            int childnum = grid.GetChildList().Count;

            float width = grid.cellWidth * childnum;


            // The product is truncated before extraWidth is added: 3 cells of 120.5 give 361, and
            // adding 20 gives 381.
            texture_border.width = (int)width + extraWidth;
        }
    }
}
