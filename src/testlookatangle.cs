/*
 * A button turns this object about its up axis to face target in the horizontal plane. The
 * direction is recomputed from the current positions on each press.
 */
using UnityEngine;

public class testlookatangle : MonoBehaviour {


    public Transform target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void towards()
    {
        ////目标向量
        Vector3 targetVector;
        Vector3 currentDirection;
        float angle;
        int signal;
        {
            //计算朝向的方向
            targetVector = new Vector3(target.position.x - transform.position.x, 0, target.position.z - transform.position.z).normalized;

            currentDirection = new Vector3(transform.forward.x, 0, transform.forward.z);
            //计算朝向和目标方向的夹角
            angle = Vector3.Angle(targetVector, currentDirection);
            // Example: forward (0,0,1) and a target along (1,0,1) give 45 degrees and a cross y of
            // 0.707, so the turn is +45. A target straight above flattens to zero and gives an
            // angle of 0, so there is no turn.
            if (angle > 0)
            {
                //obj的朝向叉乘目标方向，在计算出，obj的最终朝向是在 “中心定位轴的那一个向量” 往左还是往右偏移
                signal = Vector3.Cross(transform.forward, targetVector).y > 0 ? 1 : -1;
                //根据偏移往左还是往右，进行判定朝向

                transform.Rotate(transform.up, angle * signal);


            }

        }
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "towards"))
        {
            towards();
        }
    }
}
