/*
 * Starts the background music through GlobalController when this object starts.
 */
using UnityEngine;
public class StartPlayBg : MonoBehaviour
{
    void Start()
    {
        GlobalController.instance.playBG();
    }
}
