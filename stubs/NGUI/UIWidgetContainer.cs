// Stand-in for NGUI's UIWidgetContainer: the base of buttons, toggles, grids and other containers.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
