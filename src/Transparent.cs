/*
 * Each frame, casts a line from the object named Hero to this object and sets the first collider
 * hit to half alpha. It restores full alpha once the line is clear or hits a different object.
 * last_obj carries the faded object between frames, and Update relies on Start having found Hero.
 */
using UnityEngine;

public class Transparent : MonoBehaviour {

    GameObject hero;
    GameObject last_obj;

    // Use this for initialization
    void Start () {
        hero = GameObject.Find("Hero");
    }
	
	// Update is called once per frame
	void Update () {

        Debug.DrawLine(hero.transform.position, transform.position, Color.red);

        RaycastHit hit;
        if(Physics.Linecast(hero.transform.position, transform.position, out hit))
        {
            // Another object in the way: the one faded before is restored first.
            if (last_obj != null && last_obj != hit.collider.gameObject)
            {
                Color last = last_obj.GetComponent<Renderer>().material.color;
                last.a = 1f;
                last_obj.GetComponent<Renderer>().material.SetColor("_Color", last);
            }
            //变透明
            last_obj = hit.collider.gameObject;
            string tag = last_obj.tag;
            // Objects tagged MainCamera or terrain are still remembered in last_obj, but their
            // alpha is left unchanged.
            if (tag != "MainCamera" && tag != "terrain")
            {
                Color temp = last_obj.GetComponent<Renderer>().material.color;
                temp.a = 0.5f;

                last_obj.GetComponent<Renderer>().material.SetColor("_Color", temp);
            }
        }
        else if(last_obj != null)
        {
            //变回去
            Color temp = last_obj.GetComponent<Renderer>().material.color;
            temp.a = 1f;

            last_obj.GetComponent<Renderer>().material.SetColor("_Color", temp);
            // Clearing it stops the restore from running again on later unobstructed frames.
            last_obj = null;
        }
    }
}
