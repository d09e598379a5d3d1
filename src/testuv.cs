/*
 * Scrolls a sequence of textures across this renderer's material while isStart is set. Each
 * texture starts at horizontal offset -1 and moves right by speed per second. Once the offset
 * reaches 1, the next texture in texts is swapped in, wrapping back to the first.
 */
using UnityEngine;

public class testuv : MonoBehaviour {
    public Material materia;
    public bool isStart = false;
    public Texture2D[] texts;
    private int index = 0;
    public float speed = 1F;
	// Use this for initialization
	void Start () {
        materia = GetComponent<Renderer>().material;

        init();
	
	}
    /// <summary>
    /// texts needs at least one entry, because Start reads texts[0] through this method.
    /// </summary>
    void init()
    {
        materia.mainTexture = texts[index];
        materia.mainTextureOffset = new Vector2(-1,materia.mainTextureOffset.y);
    }
	
	// Update is called once per frame
	void Update () {


        if (isStart)
        {
            var  c = materia.mainTextureOffset;
            // At speed 1 each texture takes about two seconds to travel from -1 to 1.
            if ( c.x >= 1)
            {
                index++;
                index %= texts.Length;
                init();
            }
            materia.mainTextureOffset = new Vector2(materia.mainTextureOffset.x +  speed * Time.deltaTime, materia.mainTextureOffset.y);
        }
        
    }
}
