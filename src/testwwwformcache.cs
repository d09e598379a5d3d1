/*
 * Exercises two loaders with debug buttons. The ObjUtils loader is added on first use with dirName
 * pets and a completion handler that instantiates the loaded object. test loads pet_1 directly,
 * and test3 queues thirty pet_0 requests. testmotion adds a MotionUtils when none is assigned and
 * queues a fail motion for the boy role, and its handler logs the BundleName.
 */
using System;
using UnityEngine;

public class testwwwformcache : MonoBehaviour {
    ObjUtils objUtils;
    public MotionUtils motionUtils;

    void test()
    {
        // The null check means the component and the event subscription are created once, so
        // repeated presses and the thirty queued requests all share one loader and one handler.
        if(objUtils == null)
        {
            objUtils = gameObject.AddComponent<ObjUtils>();
            objUtils.dirName = "pets";
            objUtils.completeEvent += objUtils_completeEvent;
        }
        objUtils.setObj("pet_1",null);
    }

    void testQueuePet()
    {
        if (objUtils == null)
        {
            objUtils = gameObject.AddComponent<ObjUtils>();
            objUtils.dirName = "pets";
            objUtils.completeEvent += objUtils_completeEvent;
        }
        objUtils.setQueueObj(new PetEventArgs() {petId = "pet_0" });
    }

    void testmotion()
    {
        // motionUtils is public, so a component assigned in the inspector is used as is and is not
        // subscribed to here.
        if (motionUtils == null)
        {
            motionUtils = gameObject.AddComponent<MotionUtils>();
            motionUtils.motion_completeEvent += motionUtils_motion_completeEvent;
        }
        motionUtils.setQueueMotion(new MotionEventArgs() { RoleId = "boy" ,PlayerId = string.Empty ,BundleName = "fail_0",AniState = RoleAnimatorController.AniState.fail}); 
    }

    void motionUtils_motion_completeEvent(object sender, EventArgs e)
    {
        // The handler expects MotionEventArgs, and the as cast yields null for any other args.
        MotionEventArgs motionEventArgs = e as MotionEventArgs;
        Debug.Log("motionEventArgs.BundleName  "+ motionEventArgs.BundleName);
    }
    //生成物体
    void objUtils_completeEvent(object sender, PetEventArgs e)
    {
        // Each completion clones e.obj into the scene, so each completed request adds one copy.
        Instantiate(e.obj);
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100),"test"))
        {
            test();
        }

        if (GUI.Button(new Rect(0, 100, 100, 100), "test3"))
        {
            for (int i = 0; i < 30; i++)
            {
                testQueuePet();
            }
        }

        if (GUI.Button(new Rect(0, 200, 100, 100), "testmotion"))
        {
            testmotion();
        }

        if (GUI.Button(new Rect(0, 300, 100, 100), "testmotion3"))
        {
            for (int i = 0; i < 30; i++)
            {
                testmotion();
            }
        }
    }
}
