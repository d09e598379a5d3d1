/*
 * Plays a push reaction when the button is pressed. The pushed coroutine starts the assigned
 * animation and waits half a second. It then sets bePushed, so Update slides the object left at
 * two units per second for the length of this object's own Animation clip.
 */
using System.Collections;
using UnityEngine;

public class testpushanimaiton : MonoBehaviour {
    bool bePushed = false;
    public Animation _animation;
    public float time = 1f;
    public float speed = 1f;

    // Use this for initialization
    void Start () {}
	
	// Update is called once per frame
	void Update () {
        if (bePushed)
        {
            transform.Translate(Vector3.left * Time.deltaTime * 2);
        }
    }
    void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100),"bePushed"))
        {
            StartCoroutine(pushed());
        }
    }
    IEnumerator pushed()
    {
        _animation.Play();
        yield return new WaitForSeconds(0.5f);
        bePushed = true;
        // This is the Animation on this object, which may differ from _animation, and its clip
        // length decides how long the slide lasts.
        Animation ani = GetComponent<Animation>();
        ani.Play();
        yield return new WaitForSeconds(ani.clip.length);
        bePushed = false;
    }
}
