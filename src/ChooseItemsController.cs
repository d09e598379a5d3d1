/*
 * Builds and shows the choice panel. showAndInitChooseItems sets the title and icon and rebuilds
 * one ChooseItem per id from Utils.chooseConfigs. It then opens the panel and stores chooseId and
 * chooseCircle, which ChooseItem reads when clicked to send the selection. Both overloads run the
 * same steps.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ChooseItemsController : MonoBehaviour
{

    public UILabel label_title;
    public UIGrid grid;
    public UIPanel choosePanel;
    public ChooseItem chooseItemPrefab;

    public string chooseId;
    public int chooseCircle;
    public UISprite sprite_icon;

    /// <summary>
    /// Owns the spawned items; each showChooses destroys them and starts a new list.
    /// </summary>
    public List<ChooseItem> ls_chooseItems = new List<ChooseItem>();
    private List<string> ls_chooses=new List<string>();

    //显示选择面板
    public void showChoosePanel()
    {
        choosePanel.gameObject.SetActive(true);
    }

    //隐藏选择面板
    public void hideChoosePanel()
    {
        choosePanel.gameObject.SetActive(false);
    }

    public void showChooses(List<string> ls_chooses)
    {
        // ls_chooses keeps the caller's list itself, so the next clearChooseItems empties that
        // list.
        clearChooseItems();
        this.ls_chooses = ls_chooses;
        foreach (var item in ls_chooses)
        {
            // An id missing from config gives a null ccm, and ChooseItem.init then throws when it
            // reads Description.
            ChooseConfigModel ccm = Utils.chooseConfigs.ChooseConfigModels.Where(item2 => item2.Id == item).FirstOrDefault();
            addChooseItem(ccm);
        }
        grid.Reposition();
    }

    //清除选择项
    private void clearChooseItems()
    {
        foreach (var item in ls_chooseItems)
        {
            // DestroyImmediate removes the old children at once, so the grid.Reposition in the
            // same frame lays out only the new items.
            DestroyImmediate(item.gameObject);
        }
        ls_chooseItems.Clear();
        ls_chooses.Clear();
    }

    //添加
    private void addChooseItem(ChooseConfigModel ccm)
    {
        ChooseItem item = NGUITools.AddChild(grid.gameObject, chooseItemPrefab.gameObject).GetComponent<ChooseItem>();
        item.init(ccm);
        ls_chooseItems.Add(item);
    }

    public void showAndInitChooseItems(Role currentRole, string title, List<string> ls_chooses, string chooseId, int chooseCircle, string choosetype)
    {
        label_title.text = title;
        showChooses(ls_chooses);
        showChoosePanel();
        // These are only read when an item is clicked, so setting them after the panel opens still
        // comes before any click.
        this.chooseId = chooseId;
        this.chooseCircle = chooseCircle;
        sprite_icon.spriteName = choosetype;
    }

    public void showAndInitChooseItems(string title, List<string> ls_chooses, string chooseId, int chooseCircle, string choosetype)
    {
        label_title.text = title;
        showChooses(ls_chooses);
        showChoosePanel();
        this.chooseId = chooseId;
        this.chooseCircle = chooseCircle;
        sprite_icon.spriteName = choosetype;
    }
}
