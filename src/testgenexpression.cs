using UnityEngine;

/// <summary>
/// Test button that asks the expression controller to create an expression following followedObj.
/// </summary>
public class testgenexpression : MonoBehaviour {

    public ExpressionController expressionController;

    public GameObject followedObj;

    public string id = "1";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "genexpression"))
        {
            // id is a string set in the inspector and defaults to "1".
            expressionController.genFollowedExpression(id,followedObj);
        }
    }
}
