using UnityEngine;


/// <summary>
/// Debug button that starts the purchase controller with a fixed product id.
/// </summary>
public class testprice : MonoBehaviour
{
    public PayController payController;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "init"))
        {
            // The second argument is passed to the controller as given; its meaning is defined
            // there.
            payController.init("com.melsavia.happyscratch.diamond2", 100);
        }
    }
}
