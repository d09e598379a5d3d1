/*
 * Debug buttons that log what Utils and RandomHelper return, either for the text of the two input
 * fields or for calls with argument 4.
 */
using UnityEngine;
using StarkFramework.Helper;

public class testpasswrod : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	public UIInput input_zh;
	public UIInput input_mima;
	// Update is called once per frame
	void Update () {
		
	}

	void OnGUI(){
		if (GUI.Button (new Rect (0, 0, 100, 100), "测试账号")) {
			UnityEngine.Debug.Log (Utils.isMatchAccount(input_zh.value));
		}
		if (GUI.Button (new Rect (0, 100, 100, 100), "测试密码")) {
			UnityEngine.Debug.Log (Utils.isMatchPassword(input_mima.value));
		}
		if (GUI.Button (new Rect (0, 200, 100, 100), "测试random num")) {
			UnityEngine.Debug.Log (RandomHelper.GenerateRandomNumber(4));
		}
		if (GUI.Button (new Rect (0, 300, 100, 100), "测试random char")) {
			UnityEngine.Debug.Log (RandomHelper.GenerateRandomChars(4));
		}
		if (GUI.Button (new Rect (0, 400, 100, 100), "测试姓名")) {
			UnityEngine.Debug.Log (Utils.isMatchName(input_mima.value));
			UnityEngine.Debug.Log (Utils.getTrueLength(input_mima.value));
		}
	}
}
