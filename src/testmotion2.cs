/*
 * A button queues two idle_0 motion requests on motionUtils2, for roles boy and girl, and logs
 * each clip that motionUtils2 reports through motion_completeEvent. OnDestroy detaches the
 * handler. Only motionUtils2 is used.
 */
using UnityEngine;

public class testmotion2 : MonoBehaviour {

    public MotionUtils motionUtils1;

    public MotionUtils motionUtils2;

    public MotionUtils motionUtils3;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 100, 100, 100), "启动动画"))
        {
            // Removed before being added, so repeated presses log each clip once.
            motionUtils2.motion_completeEvent -= new MotionUtils.MotionDel(motionUtils1_motion_completeEvent);
            motionUtils2.motion_completeEvent += new MotionUtils.MotionDel(motionUtils1_motion_completeEvent);
            motionUtils2.setQueueMotion(new MotionEventArgs() { RoleId = "boy", PlayerId = "1", BundleName = "idle_0" });
            motionUtils2.setQueueMotion(new MotionEventArgs() { RoleId = "girl", PlayerId = "1", BundleName = "idle_0" });
        }
    }

    void OnDestroy()
    {
        // Removing a newly built delegate works because delegates compare by target and method.
        // This stops motionUtils2 from calling into a destroyed component.
        motionUtils2.motion_completeEvent -= new MotionUtils.MotionDel(motionUtils1_motion_completeEvent);
    }

    void motionUtils1_motion_completeEvent(object sender, System.EventArgs e)
    {
        // as gives null when sender is not an AnimationClip, and the log then shows null.
        AnimationClip myClip = sender as AnimationClip;
        Debug.Log("myClip--->" + myClip);

    }
}
