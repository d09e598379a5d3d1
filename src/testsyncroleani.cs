/*
 * Restarts every listed object at once. One pass deactivates them all and a second pass
 * reactivates them, so each object gets its disable and enable callbacks within the same press.
 */
using UnityEngine;
using System.Collections.Generic;

public class testsyncroleani : MonoBehaviour {
    public List<GameObject> ls_gameobjs = new List<GameObject>();

	void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100),"syncroleani"))
        {
            foreach (var item in ls_gameobjs)
            {
                item.gameObject.SetActive(false);
            }

            foreach (var item in ls_gameobjs)
            {
                item.gameObject.SetActive(true);
            }
        }
    }
}
