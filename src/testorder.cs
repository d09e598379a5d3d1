/*
 * Filters a fixed list of id/name pairs to id 1, which all ten match, sorts them by name
 * descending, and logs the names from 10 down to 1.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class testnum{
	public int id;
	public int name;

	public testnum(int id,int name){
		this.id = id;
		this.name = name;
	}
}
public class testorder : MonoBehaviour {

	// Use this for initialization
	void Start () {
		List<testnum> ls = new List<testnum>(){
			new testnum(1,1),
			new testnum(1,3),
			new testnum(1,5),
			new testnum(1,7),
			new testnum(1,9),
			new testnum(1,2),
			new testnum(1,4),
			new testnum(1,6),
			new testnum(1,8),
			new testnum(1,10),
		};
		List<testnum> ls2 = ls.Where(item => item.id==1).OrderByDescending(item => item.name).ToList();
		foreach (var item in ls2) {
			UnityEngine.Debug.Log("item.name--->"+item.name);
		}
	}
}
