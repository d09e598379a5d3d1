/*
 * Shows or hides the number panel by toggling its GameObject; ShowNum hides it once a number is
 * picked.
 */
using UnityEngine;

public class ShowNumController : MonoBehaviour
{
    public UIPanel showNumPanel;


    public void showMyNumPanel()
    {
        showNumPanel.gameObject.SetActive(true);
    }

    public void hideMyNumPanel()
    {
        showNumPanel.gameObject.SetActive(false);
    }
}
