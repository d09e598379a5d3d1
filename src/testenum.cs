/*
 * Start stores C, D and E combined in mCaterory, replacing any inspector value, and then logs
 * whether each of the five flags is set.
 */
using UnityEngine;

public class testenum : MonoBehaviour {

    public enum Caterory
    {
        A = 1,
        B = 2,
        C = 4,
        D = 8,
        E = 16,
    }

    public Caterory mCaterory; 

	// Use this for initialization
	void Start () {

        // 4 | 8 | 16 = 28; masking with A or B gives 0, so those two print False, while C, D and E
        // print True.
        mCaterory = Caterory.C | Caterory.D | Caterory.E;

        Debug.Log("(mCaterory & Caterory.A) == Caterory.A    " + ((mCaterory & Caterory.A) == Caterory.A));

        Debug.Log("(mCaterory & Caterory.B) == Caterory.B    " + ((mCaterory & Caterory.B) == Caterory.B));

        Debug.Log("(mCaterory & Caterory.C) == Caterory.C    " + ((mCaterory & Caterory.C) == Caterory.C));

        Debug.Log("(mCaterory & Caterory.D) == Caterory.D    " + ((mCaterory & Caterory.D) == Caterory.D));

        Debug.Log("(mCaterory & Caterory.E) == Caterory.E    " + ((mCaterory & Caterory.E) == Caterory.E));

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
