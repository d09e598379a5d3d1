/*
 * Logs an NGUI toggle's value when its change event reports a value different from the last one
 * seen. mavalue holds that last value, and change returns early when the two match.
 */
using UnityEngine;

public class testuitoggle : MonoBehaviour
{
    public UIToggle toggle;
    bool hasSet = false;
    bool mavalue = false;
    bool firstTime = true;
    // Use this for initialization
    void Start()
    {
        toggle.onChange.Add(new EventDelegate(this.change));
    }
    void OnEnable()
    {

    }

    public void change()
    {
        if(mavalue == toggle.value)
        {
            return;
        }

        mavalue = toggle.value;

        Debug.Log(toggle.value);
    }


    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "addchange"))
        {
            toggle.value = true;
            // Storing true after setting the toggle means later change calls that report true are
            // not logged.
            mavalue = true;
        }
    }
}
