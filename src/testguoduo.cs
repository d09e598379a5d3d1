/*
 * One button switches panels: it shows target and guoduopanel and hides originPanel. Nothing here
 * switches them back.
 */
using UnityEngine;

public class testguoduo : MonoBehaviour {

    public UIPanel target;

    public UIPanel guoduopanel;

    public UIPanel originPanel;
	void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "test guodu"))
        {
            target.gameObject.SetActive(true);
            guoduopanel.gameObject.SetActive(true);
            originPanel.gameObject.SetActive(false);
        }
    }
}
