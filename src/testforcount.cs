/*
 * Start removes the even numbers from the list 1 to 6 and logs what remains: 1, 3 and 5.
 */
using UnityEngine;
using System.Collections.Generic;

public class testforcount : MonoBehaviour {

	// Use this for initialization
	void Start () {
        test();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void test()
    {
        List<int> ls_nums = new List<int>();

        ls_nums.Add(1);
        ls_nums.Add(2);
        ls_nums.Add(3);
        ls_nums.Add(4);
        ls_nums.Add(5);
        ls_nums.Add(6);

        List<int> lsnums2 = new List<int>();


        for (int i = 0; i < ls_nums.Count; i++)
        {
            if (ls_nums[i] % 2 == 0)
            {
                lsnums2.Add(ls_nums[i]);
            }
        }

        // Evens are gathered first and removed in a second pass, so nothing leaves ls_nums while
        // the first loop is indexing it; Remove drops the first equal value each time.
        for (int i = 0; i < lsnums2.Count; i++)
        {
            ls_nums.Remove(lsnums2[i]);
        }


        for (int i = 0; i < ls_nums.Count; i++)
        {
            Debug.Log("ls_nums[i]   " + ls_nums[i]);
        }

    }
}
