/*
 * Every frame, forces the renderqueue value onto this object's renderer material.
 */
using UnityEngine;

public class RenderQueueController : MonoBehaviour
{
	private void Start()
	{
		this.render = GetComponent<Renderer>();
	}

	private void Update()
	{
		if (this.render != null)
		{
			Material material = this.render.material;
			material.renderQueue = this.renderqueue;
		}
	}

	public int renderqueue = 30000;

	private Renderer render;
}
