/*
 * A button collects the PackageItem components under ts, ts included, stores the first in pi and
 * reads grid's child list.
 */
using UnityEngine;

public class testgetfirstpackage : MonoBehaviour {

    public Transform ts;

    public PackageItem pi;

    public UIGrid grid;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0,100,100,100), "getpackage"))
        {
            PackageItem[] ls_pis = ts.GetComponentsInChildren<PackageItem>();
            // Throws when no PackageItem is found.
            pi = ls_pis[0];
            System.Collections.Generic.List<Transform> children = grid.GetChildList();
        }
    }
}
