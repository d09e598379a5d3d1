/*
 * Plays a sprite-sheet animation by moving the material's texture offset and scale over a grid of
 * coloumSize by rowSize cells, starting at cell (colFrameStart, rowFrameStart). Update calls
 * animate while playing. animate stops on the last frame and, when looping, starts a wait that
 * Update counts down over totalWaitTime before playing again from the first frame.
 */
using UnityEngine;
using DG.Tweening;

public class MyAniSprite : MonoBehaviour
{
	bool isPlay;
	public bool isLoop = true;
	public bool autoPlay = true;
	private bool isWating;
	float myWaitTime = 0f;
	public float totalWaitTime;


	public int coloumSize;
	public int rowSize;
	public int colFrameStart=0;
	public int rowFrameStart=0;

	public int totalFrames;
	public int currentFrame = 0;
	public int framesPerSeconds;
	float mytime = 0f;
	UnityEngine.Renderer mRenderer;
	public UnityEngine.Renderer MRenderer {
		get {
			if (mRenderer == null) {
				mRenderer = GetComponent<UnityEngine.Renderer> ();
			}
			return mRenderer;
		}
	}

	Material mmaterial;

	public UnityEngine.Material Mmaterial {
		get {
			if (mmaterial == null) {
				return MRenderer.material;
			}
			return mmaterial;
		}
		set {
			mmaterial = value;
		}
	}

	public void animate ()
	{
		// Elapsed time picks the frame: at 10 fps and 0.35 s, index is 3. A slow frame that
		// passes the last frame shows the last frame, so the animation still ends.
		int index = (int)(mytime * framesPerSeconds);
		index = Mathf.Min(index, totalFrames - 1);
		
		Vector2 size = new Vector2 (1f / coloumSize, 1f / rowSize);
		
		int uIndex = index % coloumSize;
		int vIndex = index / coloumSize;
		
		// Rows count down from the top because texture V grows upward: with a 4×4 grid and index
		// 5, uIndex 1 and vIndex 1 give offset (0.25, 0.5).
		Vector2 offset = new Vector2 ((uIndex+colFrameStart) * size.x, 1.0f - size.y - (vIndex+rowFrameStart) * size.y);

			Mmaterial.mainTextureOffset = offset;
			Mmaterial.mainTextureScale = size;
		
		// One-based, so it equals index + 1, and reaching totalFrames means the last cell was
		// shown.
		currentFrame = vIndex * coloumSize + uIndex + 1;
		
		if (currentFrame == totalFrames) {
			stop ();
			if (isLoop) {
				isWating = true;
			}
		}
		
		mytime += Time.deltaTime;
	}


	[ContextMenu("play")]
	public void play ()
	{
		isPlay = true;
	}
	[ContextMenu("stop")]
	public void stop ()
	{
		mytime = 0f;
		isPlay = false;
	}


	void Start ()
	{
		if (autoPlay) {
			play ();
		}
	}

	// Update is called once per frame
	void Update ()
	{
		// Waiting overrides play. Once totalWaitTime is reached, the same Update resumes play and
		// animate runs from time zero.
		if (isWating) {
			isPlay = false;
				myWaitTime+=Time.deltaTime;
				
				if(myWaitTime>=totalWaitTime)
			{
						isWating = false;
						myWaitTime =0;
					isPlay=true;
			}

		}
		
			if (isPlay) {
						animate ();
				}
	}

	[ContextMenu("init")]
	public void init(){
		Vector2 size = new Vector2 (1f / coloumSize, 1f / rowSize);
		Vector2 offset = new Vector2 (colFrameStart * size.x, 1.0f - size.y - rowFrameStart * size.y);

		Mmaterial.mainTextureOffset = offset;
		Mmaterial.mainTextureScale = size;
	}


}
