/*
 * Reads the create-room name and an optional password. The toggle enables the password input and
 * swaps its sprite.
 */
using UnityEngine;

public class RoomNamePassController : MonoBehaviour
{
    public UIInput input_roomName;
    public UIInput input_roomPass;

    public UIToggle uiToggle;
    public UISprite sprite_pass;
    public string activePassName,deactivePassName;

    public void changePwmode()
    {
        input_roomPass.enabled = uiToggle.value;
        sprite_pass.spriteName = uiToggle.value ? activePassName : deactivePassName;
    }

    public bool isInCondition()
    {
        return Utils.isMatchRoomName(input_roomName.value);
    }

    public string getPassword()
    {
        // Returns the trimmed password only while the toggle is on; otherwise the room gets an
        // empty password.
        if (uiToggle.value)
        {
            return input_roomPass.value.Trim();
        }
        return string.Empty;
    }

    public string getRoomName()
    {
        return input_roomName.value;
    }
}
