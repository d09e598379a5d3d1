/*
 * Plays looping background audio for the level being entered. Awake adds an AudioSource and a
 * SoundUtils and requests the bundle named after GlobalController.toLevelName, and the completion
 * handler plays the clip it receives as sender.
 */
using UnityEngine;

public class GenSceneAudio : MonoBehaviour
{
    public SoundUtils soundUtils;

    AudioSource audioSource;

    void Awake()
    {
        audioSource = this.gameObject.AddComponent<AudioSource>();
        audioSource.loop = true;
        soundUtils = this.gameObject.AddComponent<SoundUtils>();
        soundUtils.sound_completeEvent += soundUtils_sound_completeEvent;
        soundUtils.setSound(GlobalController.toLevelName + ".assetbundle");
    }

    void soundUtils_sound_completeEvent(object sender, MotionEventArgs e)
    {
        AudioClip clip = sender as AudioClip;
        audioSource.clip = clip;
        audioSource.Play();
    }
    public void stop()
    {
        audioSource.Stop();
    }

}
