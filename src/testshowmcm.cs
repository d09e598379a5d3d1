using UnityEngine;

/// <summary>
/// Logs the category and id of the package item's model every frame.
/// </summary>
public class testshowmcm : MonoBehaviour {
    public PackageItem packageItem;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        Debug.Log(" packageItem.mcm.Categroy--->" + packageItem.mcm.Categroy);
        Debug.Log(" packageItem.mcm.Id--->" + packageItem.mcm.Id);
    }


}
