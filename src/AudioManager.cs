/*
 * Holds the game's sound clips and plays them through static helpers; Awake must run first, since
 * it registers the instance, takes the existing AudioSource for background music and adds a
 * second, non-looping source for one-shot clips.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {


	public  AudioClip clickSound;
	public  AudioClip fapaiSound;
	public  AudioClip bgSound;
	public  AudioClip victorySound;
	public  AudioClip failSound;
	public  AudioClip scratchSound;

	private  static AudioManager instance;
	private  static AudioSource au;
	
	private  static AudioSource onceSoure;
	
	void Awake () {
		AudioManager.instance = this;
		au = gameObject.GetComponent<AudioSource>();
		
		onceSoure = gameObject.AddComponent<AudioSource>();
		onceSoure.loop = false;
		onceSoure.playOnAwake = false;
	}
	
	public static AudioManager getInstance(){
		return AudioManager.instance;
	}

	public static void playSound(AudioClip audioClip){
		NGUITools.PlaySound (audioClip);
	}

	public static void playOnceSound(AudioClip audioClip){
		onceSoure.clip = audioClip;
		onceSoure.Play();
	}
	
	public void playBg(){
		// Leaves the music playing when bgSound is already set, so repeated calls do not restart
		// it.
		if(au.clip != bgSound){
			au.clip = bgSound;
			au.loop = true;
			au.Play();
		}
	}

	public void stopBg(){
		au.Stop ();
		au.clip = null;
	}
	

}
