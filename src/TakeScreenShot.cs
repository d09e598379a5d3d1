using UnityEngine;

public class TakeScreenShot : MonoBehaviour
{
	public void CaptureImage()
	{
		RenderTexture targetTexture = new RenderTexture(this.width, this.height, 24);
		Destroy(this.image);
		this.image = new Texture2D(this.width, this.height, TextureFormat.ARGB32, false);
		// Aspect is forced to 1 to match the square 512x512 target.
		this.RenderCam.aspect = 1f;
		this.RenderCam.targetTexture = targetTexture;
		this.RenderCam.Render();
		// ReadPixels reads from the active RenderTexture, so this must be set before reading.
		RenderTexture.active = targetTexture;
		this.image.ReadPixels(new Rect(0f, 0f, this.width, this.height), 0, 0);
		this.image.Apply();
		this.tex.mainTexture = this.image;
		RenderTexture.active = null;
		this.RenderCam.targetTexture = null;
		Destroy(targetTexture);
		// Camera.Render still draws a disabled camera, so later captures work. Each call allocates
		// a new image and destroys the last one.
		this.RenderCam.enabled = false;
	}

	private void OnGUI()
	{
		if (GUI.Button(new Rect(0f, 0f, 100f, 100f), "CaptureImage"))
		{
			this.CaptureImage();
		}
	}

	public Camera RenderCam;

	public UITexture tex;

	private Texture2D image;

	private RenderTexture rt;

	private int width = 512;

	private int height = 512;
}
