using UnityEngine;

/// <summary>
/// Sets the texture shader by name on start.
/// </summary>
public class testgetshader : MonoBehaviour {

    public UITexture texture;

	// Use this for initialization
	void Start () {
        // Shader.Find returns null when no shader has this exact name.
        texture.shader = Shader.Find("Unlit/Transparentss CutOut");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
