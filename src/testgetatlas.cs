using UnityEngine;

/// <summary>
/// Subscribes at start and, on the atlas loader's completion, puts the new atlas on the sprite and
/// restarts its sprite animation.
/// </summary>
public class testgetatlas : MonoBehaviour {

    public AtlasUtils atlasUtils;

    public UISprite sprite;

	// Use this for initialization
	void Start () {
        atlasUtils.completeEvent += new System.EventHandler<MotionEventArgs>(atlasUtils_completeEvent);
	}

    void atlasUtils_completeEvent(object sender, System.EventArgs e)
    {
        UIAtlas atlas = sender as UIAtlas;
        sprite.atlas = atlas;

        UISpriteAnimation spriteAni = sprite.GetComponent<UISpriteAnimation>();
        if (spriteAni != null)
        {
            // The old animation is removed so only one animation drives the sprite.
            Destroy(spriteAni);
        }

        // The new animation goes on the sprite's object, where the check above finds it on the
        // next event.
        spriteAni = sprite.gameObject.AddComponent<UISpriteAnimation>();
        spriteAni.loop = true;
        // Two frames per second, looping.
        spriteAni.framesPerSecond = 2;
    }

    void OnDestroy()
    {
        atlasUtils.completeEvent -= new System.EventHandler<MotionEventArgs>(atlasUtils_completeEvent);
    }
	
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "getbundle"))
        {
        }
    }
}
