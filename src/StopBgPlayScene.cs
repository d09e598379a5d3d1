/*
 * On Awake, stops the shared background music and plays this object's own AudioSource instead.
 */
using UnityEngine;
public class StopBgPlayScene : MonoBehaviour
{
    void Awake()
    {
        AudioManager.getInstance().stopBg();
        GetComponent<AudioSource>().Play();
    }
}
