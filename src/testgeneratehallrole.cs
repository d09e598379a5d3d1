/*
 * Test component for spawning and removing hall characters: one button clones the "girl" template
 * from ls_gameObjects, activates the clone and parents it under testGererateTrans, and a second
 * button destroys whatever object currentRole refers to. Ids map to fixed list slots, so the
 * inspector list order decides which template each id gets.
 */
using UnityEngine;
using System.Collections.Generic;

public class testgeneratehallrole : MonoBehaviour {

    public GameObject currentRole;

    public List<GameObject> ls_gameObjects;

    public Transform testGererateTrans;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Maps an id to a fixed slot, from boy at 0 through youngwoman at 5. Any other id, null
    /// included, returns null, and a list shorter than the slot throws.
    /// </summary>
    private GameObject testGetGameObejctById(string id)
    {
        switch (id)
        {
            case "boy":
                {
                    return ls_gameObjects[0];
                }
            case "girl":
                {
                    return ls_gameObjects[1];
                }
            case "middleman":
                {
                    return ls_gameObjects[2];
                }
            case "middlewoman":
                {
                    return ls_gameObjects[3];
                }
            case "youngman":
                {
                    return ls_gameObjects[4];
                }
            case "youngwoman":
                {
                    return ls_gameObjects[5];
                }
        }
        return null;
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0,0,100,100), "添加一个角色"))
        {
            GameObject gameObj = testGetGameObejctById("girl");
            GameObject newObj = (GameObject)Object.Instantiate(gameObj);
            newObj.SetActive(true);
            newObj.transform.parent = testGererateTrans;
        }
        if (GUI.Button(new Rect(0, 100, 100, 100), "删除一个角色"))
        {
            if (currentRole != null)
            {
                Object.Destroy(currentRole.gameObject);
            }
            
        }
    }
}
