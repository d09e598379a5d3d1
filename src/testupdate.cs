using UnityEngine;

/// <summary>
/// Debug button that makes the chat sender pick its item again.
/// </summary>
public class testupdate : MonoBehaviour
{
    public ChatSendController chatsend;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "当前选择值"))
        {
            chatsend.reChooseItem();
        }
    }
}
