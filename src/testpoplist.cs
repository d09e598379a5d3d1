/*
 * Debug buttons for an NGUI UIPopupList that log, clear, add, remove and relabel entries, treating
 * items as the labels and itemData as the parallel data values.
 */
using System.Collections.Generic;
using UnityEngine;

public class testpoplist : MonoBehaviour {

	public UIPopupList popupList;
	// Use this for initialization
	void Start () {
		foreach (var item in popupList.items) {
			UnityEngine.Debug.Log("item--->"+item);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnGUI(){
		if(GUI.Button(new Rect(0,0,100,100),"当前选择")){
			UnityEngine.Debug.Log(popupList.value);
		}
		if(GUI.Button(new Rect(0,100,100,100),"清空")){
			popupList.Clear();
		}
		if(GUI.Button(new Rect(0,200,100,100),"动态添加")){
			for (int i = 0; i < 10; i++) {
				// Adds labels "0" to "9" with the matching ints as data.
				popupList.AddItem(i+string.Empty,i);
			}
		}
		if(GUI.Button(new Rect(0,300,100,100),"取出值")){
			foreach (var item in popupList.itemData) {
				UnityEngine.Debug.Log("item-->"+item);
			}
		}
		// The Contains check only runs when the button is clicked; the index is found before
		// removal so the label and the data at the same position go together, keeping both lists
		// aligned.
		if(GUI.Button(new Rect(0,400,100,100),"移除值") && popupList.itemData.Contains(2)){
			int index = popupList.itemData.IndexOf(2);
			popupList.items.RemoveAt(index);
			popupList.itemData.Remove(2);
		}

		if (GUI.Button (new Rect (0, 500, 100, 100), "当前选择的")) {
			UnityEngine.Debug.Log("popupList.value--->"+popupList.value);
			UnityEngine.Debug.Log("popupList.data--->"+popupList.data);
			UnityEngine.Debug.Log(string.IsNullOrEmpty( popupList.value));
			UnityEngine.Debug.Log(popupList.data == null);
		}

		if (GUI.Button (new Rect (100, 0, 100, 100), "修改第二个值") && popupList.itemData.Contains (3)) {
			int index = popupList.itemData.IndexOf (3);
			// Finds the entry by its data value 3 and changes only its label.
			popupList.items [index] = "张三[E61200]  2";
		}

		if (GUI.Button (new Rect (200, 0, 100, 100), "还原第二个值") && popupList.itemData.Contains (3)) {
			int index = popupList.itemData.IndexOf (3);
			popupList.items [index] = "张三";
			popupList.value = "张三";
			UnityEngine.Debug.Log(popupList.data);
		}
	}
}
