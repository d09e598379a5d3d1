using UnityEngine;

/// <summary>
/// Debug button that swaps the shader on every material of this renderer.
/// </summary>
public class testrepaintshader : MonoBehaviour {
    public Shader shader;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnGUI()
    {
        if ( GUI.Button(new Rect(0,0,100,100),"refreshshader") )
        {
            Renderer renderer = GetComponent<Renderer>();
            // Reading materials gives per-renderer instances, so shared materials on other objects
            // keep their shader.
            foreach (Material _material in renderer.materials)
            {
                _material.shader = shader;
            }
        }
    }
}
