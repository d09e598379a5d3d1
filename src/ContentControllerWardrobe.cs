using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using TcpLabCommon;
using UnityEngine;

/// <summary>
/// The wardrobe panel on the UIRoot, with the four packages (src/ContentController.cs holds
/// UsedContentController and UsedItem). It asks the server once per role for the owned content and
/// hands it to ContentManager, the packages, their used-content slots and the shop tabs.
/// </summary>
public class ContentController : PackagesController
{
    public Package petPackage;
    public DmsMsgBox usedItemMsgBox;
    public UIPanel contentPanel;

    private ShopController shopController;

    /// <summary>
    /// Runs after every Awake, so the shop tabs exist. Content kept from an earlier visit of the
    /// hall by this role is shown again instead of asked for.
    /// </summary>
    void Start()
    {
        shopController = GetComponent<ShopController>();
        NetManager.getInstance().registMsg(MSGType.MSGResGetAllDress, onMSGResGetAllDress);
        NetManager.getInstance().registMsg(MSGType.MSGResGetAllMotion, onMSGResGetAllMotion);
        NetManager.getInstance().registMsg(MSGType.MSGResGetAllSound, onMSGResGetAllSound);
        NetManager.getInstance().registMsg(MSGType.MSGResGetAllPet, onMSGResGetAllPet);

        initOrRequest(Flag.dressBeginToBuy, initDress, MSGSend.sendMSGReqGetAllDress);
        initOrRequest(Flag.motionBeginToBuy, initMotion, MSGSend.sendMSGReqGetAllMotion);
        initOrRequest(Flag.soundBeginToBuy, initSound, MSGSend.sendMSGReqGetAllSound);
        initOrRequest(Flag.petBeginToBuy, initPet, MSGSend.sendMSGReqGetAllPet);
    }

    void initOrRequest(string category, System.Action<List<Content>> init, System.Action request)
    {
        List<Content> ls_content = ContentManager.getInstance().getContentsByCategory(GlobalController.rolePlayerInfo.RoleID, category);
        if (ls_content == null)
        {
            request();
            return;
        }
        init(ls_content);
    }

    /// <summary>
    /// The items' days are shown anew, so a purchase or renewal made since shows too.
    /// </summary>
    public void showContent()
    {
        contentPanel.gameObject.SetActive(true);
        foreach (Package package in new Package[] { dressPackage, motionPackage, soundPackage, petPackage })
        {
            package.refreshPayDay();
        }
    }

    public void hideContent()
    {
        contentPanel.gameObject.SetActive(false);
    }

    void onMSGResGetAllDress(object obj)
    {
        MSGResGetAllDress msg = deserialize<MSGResGetAllDress>(obj);
        received(msg.msgFlag, msg.ls_dress, initDress);
    }

    void onMSGResGetAllMotion(object obj)
    {
        MSGResGetAllMotion msg = deserialize<MSGResGetAllMotion>(obj);
        received(msg.msgFlag, msg.ls_motion, initMotion);
    }

    void onMSGResGetAllSound(object obj)
    {
        MSGResGetAllSound msg = deserialize<MSGResGetAllSound>(obj);
        received(msg.msgFlag, msg.ls_sound, initSound);
    }

    void onMSGResGetAllPet(object obj)
    {
        MSGResGetAllPet msg = deserialize<MSGResGetAllPet>(obj);
        received(msg.msgFlag, msg.ls_pet, initPet);
    }

    T deserialize<T>(object obj)
    {
        using (MemoryStream ms = (MemoryStream)obj)
        {
            return Serializer.Deserialize<T>(ms);
        }
    }

    /// <summary>
    /// The owned content of one kind: kept for this role, then shown.
    /// </summary>
    void received(string msgFlag, List<Content> ls_content, System.Action<List<Content>> init)
    {
        if (msgFlag != "SUCCESS")
        {
            Debug.Log(msgFlag);
            return;
        }
        ContentManager.getInstance().addContents(GlobalController.rolePlayerInfo.RoleID, ls_content);
        init(ls_content);
    }

    void initDress(List<Content> ls_content)
    {
        initPackage(dressPackage, ls_content);
        shopController.updateDressContentItems(ls_content);
        dressPackage.refreshPayDay();
    }

    void initMotion(List<Content> ls_content)
    {
        initPackage(motionPackage, ls_content);
        shopController.updateMotionContentItems(ls_content);
        motionPackage.refreshPayDay();
    }

    void initSound(List<Content> ls_content)
    {
        initPackage(soundPackage, ls_content);
        shopController.updateSoundContentItems(ls_content);
        soundPackage.refreshPayDay();
    }

    void initPet(List<Content> ls_content)
    {
        initPackage(petPackage, ls_content);
        shopController.updatePetContentItems(ls_content);
        petPackage.refreshPayDay();
    }

    /// <summary>
    /// A null list (nothing owned) is passed on as it is; every receiver ignores it.
    /// </summary>
    void initPackage(Package package, List<Content> ls_content)
    {
        package.init(ls_content);
        package.curUsedContentController.init(ls_content);
    }
}
