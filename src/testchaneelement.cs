/*
 * previewDress builds a dress set and prints it. A dressName that contains "^" is keyed by the
 * text before its first underscore and printed on its own. Otherwise, five default parts are
 * copied, except those whose value contains dressCategory or whose key appears in dressName.
 * dressName is then stored under dressCategory, and the set goes through Utils.getDress.
 */
using UnityEngine;
using System.Collections.Generic;

public class testchaneelement : MonoBehaviour
{

    public string dressCategory;

    public string dressName;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void previewDress()
    {
        //dressname 是多个
        if (dressName.Contains ("^")) 
        {
            Dictionary<string,string> _tempDic = new Dictionary<string,string>();

           // "hair_2^hair_3" splits into "hair", "2^hair" and "3", so the key is "hair".
           string _tempDressName= dressName.Split(new char[]{'_'},System.StringSplitOptions.RemoveEmptyEntries)[0];

            _tempDic[_tempDressName] = dressName;


            DebugUtils.print(_tempDic);
            return;
        }  

        //角色资源加载
        Dictionary<string, string> dic = new Dictionary<string, string>();

        dic.Add("top-pants", "top-pants_1");
        dic.Add("face", "face_1");
        dic.Add("hair", "hair_1");
        dic.Add("shoes", "shoes_1");
        dic.Add("socks", "socks_1");

        Dictionary<string, string> dic2 = new Dictionary<string, string>();

        foreach (var item in dic)
        {
            // With dressCategory "hair" and dressName "hair_5", only hair_1 is dropped; an empty
            // dressCategory is contained in every value, so all five are dropped.
            if (item.Value.Contains( this.dressCategory)|| this.dressName.Contains(item.Key))
            {
                continue;
            }

            dic2[item.Key] = item.Value;
        }

        dic2[this.dressCategory] = this.dressName;


       Dictionary<string,string> tempDic =  Utils.getDress(dic2);

        DebugUtils.print(tempDic);
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 100, 100), "previewDress"))
        {
            previewDress();
        }
    }
}
