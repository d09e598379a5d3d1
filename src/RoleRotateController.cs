/*
 * Handles NGUI drag and click for a displayed role model. A horizontal drag spins the role about
 * its up axis, and a click passes the role and its id to ShowDetailController.
 */
using UnityEngine;

public class RoleRotateController : MonoBehaviour
{
	private void Start()
	{
	}

	private void OnDragStart()
	{
		if (!this.useRotate)
		{
			return;
		}
		this.StartPosition = Input.mousePosition;
		this.previousPosition = Input.mousePosition;
	}

	private void OnDrag(Vector2 delta)
	{
		if (!this.useRotate)
		{
			return;
		}
		if (this.role == null)
		{
			return;
		}
		this.offset = Input.mousePosition - this.previousPosition;
		this.previousPosition = Input.mousePosition;
		// The spin uses the mouse movement since the last drag event rather than the delta
		// argument: each pixel to the right turns the role −2° about its own up axis.
		this.role.transform.Rotate(Vector3.up, -this.offset.x * 2f, Space.Self);
	}

	/// <summary>
	/// Call this before dragging or clicking. Rotation does nothing without a role, and show
	/// forwards whatever role and roleId hold.
	/// </summary>
	public void setRole(GameObject role, string roleId)
	{
		this.role = role;
		this.roleId = roleId;
	}

	private void OnClick()
	{
		if (!this.useClick)
		{
			return;
		}
		this.show();
	}

	public void show()
	{
		this.showDetailController.show(this.role, this.roleId);
	}

	private Vector3 StartPosition;

	private Vector3 previousPosition;

	private Vector3 offset;

	public GameObject role;

	public string roleId;

	public bool useClick = true;

	public bool useRotate = true;

	public ShowDetailController showDetailController;
}
