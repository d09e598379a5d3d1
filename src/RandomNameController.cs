/*
 * Builds random names by joining a random entry of firstNames with a random entry of maleNames or
 * femaleNames. Both methods return an empty string when any of the three arrays is null; the
 * parameterless one always uses the male list.
 */
using UnityEngine;

public class RandomNameController : MonoBehaviour {


    #region ------   Unity Func   ------
    public NameHelper nameHelper;
	void Start () {
	
	}
	

    #endregion

    /// <summary>
    /// Random.Range with integers excludes the upper bound, so an array of length 5 yields indices
    /// 0 to 4; this overload also logs the array lengths and the result.
    /// </summary>
    public string getRandomName(bool isMale)
    {
        if (nameHelper.firstNames == null || nameHelper.maleNames == null || nameHelper.femaleNames == null)
        {
            return string.Empty;
        }
        Debug.Log("firstNames.Length--->"+nameHelper.firstNames.Length);
        Debug.Log("maleNames.Length--->" + nameHelper.maleNames.Length);
        Debug.Log("femaleNames.Length--->" + nameHelper.femaleNames.Length);
        string firstName = nameHelper.firstNames[Random.Range(0, nameHelper.firstNames.Length)];
        string lastName = isMale?nameHelper.maleNames[Random.Range(0, nameHelper.maleNames.Length)]:nameHelper.femaleNames[Random.Range(0, nameHelper.femaleNames.Length)];



        Debug.Log(" firstName+secondName--->" + firstName + lastName);
        return firstName + lastName;
    }

    public string getRandomName()
    {
        if (nameHelper.firstNames == null || nameHelper.maleNames == null || nameHelper.femaleNames == null)
        {
            return string.Empty;
        }
        string firstName = nameHelper.firstNames[Random.Range(0, nameHelper.firstNames.Length)];
        string lastName = nameHelper.maleNames[Random.Range(0, nameHelper.maleNames.Length)];

        return firstName + lastName;
    }




}
