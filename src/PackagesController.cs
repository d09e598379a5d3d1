/*
 * Tracks which of three packages (dress, motion or sound) is current, following the three tab
 * toggles, and forwards tidy requests to it.
 */
using UnityEngine;

public class PackagesController : MonoBehaviour {

    private Package currentPackage;
    public Package dressPackage;
    public Package motionPackage;
    public Package soundPackage;
    public UIToggle dressToggle;
    public UIToggle motionToggle;
    public UIToggle soundToggle;

    public void setCurPackage(Package currentPackage)
    {
        this.currentPackage = currentPackage;

    }

    public void tidyPackage()
    {
        currentPackage.tidyPackage();
    }

    /// <summary>
    /// The check ignores calls while this toggle is off, so only the tab being selected makes its
    /// package current. The same rule holds for the motion and sound setters.
    /// </summary>
    public void setCurDressPackage()
    {
        if (!dressToggle.value)
        {
            return;
        }
        currentPackage = dressPackage;
        Debug.Log("dressPackage");
    }

    public void setCurMotionPackage()
    {
        if (!motionToggle.value)
        {
            return;
        }
        currentPackage = motionPackage;
        Debug.Log("motionPackage");
    }

    public void setCurSoundPackage()
    {
        if (!soundToggle.value)
        {
            return;
        }
        currentPackage = soundPackage;
        Debug.Log("soundPackage");
    }

   
}
