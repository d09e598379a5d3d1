/*
 * Test component that attaches handlers to sound and motion loader events and applies the loaded
 * clips. A sound clip plays on this object's AudioSource. An animation clip replaces the first
 * clip of the animator's controller through an override controller. The buttons only subscribe;
 * the loading itself happens in SoundUtils and MotionUtils.
 */
using UnityEngine;

public class testgetBundle : MonoBehaviour {

    string path;

    AssetBundleRequest animationRequest;

    public SoundUtils soundUtils;

    public MotionUtils motionUtils;

    public string bundleName = "girl@idle.assetbundle";

    public string soundbundleName = "girl@idle.assetbundle";

    public Animator animator;

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// The loaded clip arrives as sender. Wrapping the current controller keeps its states and
    /// swaps myClip in for the clip listed first.
    /// </summary>
    void motionUtils_motion_completeEvent(object sender, System.EventArgs e)
    {
        AnimationClip myClip = sender as AnimationClip;
        Debug.Log("myClip--->" + myClip);
        AnimatorOverrideController aoc = new AnimatorOverrideController();
        aoc.runtimeAnimatorController = animator.runtimeAnimatorController;
        aoc[aoc.animationClips[0]] = myClip;
        animator.runtimeAnimatorController = aoc;
    }

   /// <summary>
   /// Needs an AudioSource on this same object; the clip arrives as sender.
   /// </summary>
   void soundUtils_sound_completeEvent(object sender, System.EventArgs e)
    {
        AudioClip audioClip = sender as AudioClip;
        AudioSource audioSource = this.GetComponent<AudioSource>();
        audioSource.clip = audioClip;
        audioSource.Play();
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "获取声音"))
        {
            // Each press adds another subscription, so a finished sound reaches the handler once
            // per press.
            soundUtils.sound_completeEvent += new System.EventHandler<MotionEventArgs>(soundUtils_sound_completeEvent);
        }

        if (GUI.Button(new Rect(0, 100, 100, 100), "获取动画"))
        {
            motionUtils.motion_completeEvent += new MotionUtils.MotionDel(motionUtils_motion_completeEvent);
        }


        if (GUI.Button(new Rect(0, 200, 100, 100), "获取动画2"))
        {
            motionUtils.motion_completeEvent += new MotionUtils.MotionDel(motionUtils_motion_completeEvent);
        }
    }
}
