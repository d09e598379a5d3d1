/*
 * Flies a projectile straight toward where its target stood when shoot was called, then runs a
 * callback and destroys itself. shoot fixes direction, speed and end point, and Update steps it
 * each frame.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

    public delegate void OneParamDel(GameObject obj);
    public Vector3        targetPos=Vector3.zero;

    Vector3   dir;
    float   speed;
    bool    isShoot;

    public System.Action action;
   
    public Transform target;

    public Transform owner;

    public OneParamDel arrivedEvent;

    // Update is called once per frame
    void Update() {
        // Moves only after shoot; stopShoot halts it in place.
        if (isShoot) {
            if (target!=null || targetPos!=Vector3.zero) {
                Vector3 point = dir*Time.deltaTime*speed;
                // Arrival is when the remaining distance is shorter than this frame's step: at
                // speed 8 and a 0.02 s frame, the step is 0.16.
                if (Vector3.Distance(transform.position, targetPos) < point.magnitude) {
                    stopShoot();
                    if (action!=null)
                        action();
                    Destroy(gameObject);
                }
                else {
                    transform.forward=dir;
                    transform.position+=dir*Time.deltaTime*speed;
                }
            }
        }
    }
    public void shoot(Transform owner,Transform target,float speed=8) {
        dir=(target.position-transform.position).normalized;
        this.owner=owner;
        this.target=target;
        targetPos = target.position;
        this.speed=speed;
        isShoot=true;
    }

    public void stopShoot() {
        isShoot=false;
    }
}
