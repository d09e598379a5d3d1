using UnityEngine;
//游戏中基本物体，如方块
public class WJGameObject : MonoBehaviour {
}
