/*
 * Sets up the map items once on Start and refreshes their max count on every enable.
 */
using UnityEngine;

public class MapController : MonoBehaviour
{
	public UIPanel chooseMapPanel;
	public MapItemsController mapItemsController;

    void Start()
    {
		mapItemsController.init();
    }

	/// <summary>
	/// On first activation Unity calls OnEnable before Start, so initMaxNum runs once before init;
	/// later enables repeat only initMaxNum.
	/// </summary>
	void OnEnable()
	{
		mapItemsController.initMaxNum();
	}
}
