/*
 * After rotate() is called, turns this object each frame about its up axis toward the given
 * direction, easing as the remaining angle shrinks. It stops once the rotation stops changing
 * between frames.
 */
using UnityEngine;

public class RoleRotationController : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		if (!this.isRotate)
		{
			return;
		}
		Vector3 forward = base.transform.forward;
		forward = new Vector3(forward.x, 0f, base.transform.forward.z);
		float angle = Vector3.Angle(this.dir, forward);
		if (angle > 0f)
		{
			// The sign of the cross product's y picks the shorter way round.
			this.rotateDir = ((Vector3.Cross(base.transform.forward, this.dir).y > 0f) ? 1 : -1);
			// Step = angle × speed × deltaTime. For example, 90° at speed 6 and 1/60 s is 9°.
			base.transform.Rotate(base.transform.up, angle * this.rotateDir * Time.deltaTime * this.rotateSpeed, Space.Self);
			// A rotation equal to last frame's means no more progress, so turning ends.
			if (this.lastquat == base.transform.rotation)
			{
				this.isRotate = false;
				return;
			}
			this.lastquat = base.transform.rotation;
		}
	}

	public void rotate(Vector3 dir, float rotateSpeed = 6f)
	{
		this.rotateSpeed = rotateSpeed;
		this.dir = dir;
		this.isRotate = true;
	}

	private float rotateSpeed = 4f;

	private Vector3 dir;

	public Transform target;

	private int rotateDir;

	private bool isRotate;

	public Transform origin;

	private Quaternion lastquat;
}
