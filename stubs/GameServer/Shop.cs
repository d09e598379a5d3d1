// Stand-in for the game's server: the shop, the wardrobe (owned content and its rental days), renaming, binding, rating and pay receipts
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoBuf;
using TcpLabCommon;

/// <summary>
/// What the account owns besides money and props (info.Money, info.Diamond, info.Dic_allProps):
/// the content of each role, one Content a category and detail category, as the client keeps it.
/// </summary>
public partial class Account
{
    public Dictionary<string, List<Content>> dic_contents = new Dictionary<string, List<Content>>();
    public bool rated;
}

public partial class GameServer
{
    partial void initShop()
    {
        on<MSGReqPurchase>(MSGType.MSGReqPurchase, onMSGReqPurchase);
        on<MSGReqGetAllDress>(MSGType.MSGReqGetAllDress, (session, msg) => session.send(
            new MSGResGetAllDress { msgFlag = MSGFlag.SUCCESS, ls_dress = getContents(session, Flag.dressBeginToBuy) }, MSGType.MSGResGetAllDress));
        on<MSGReqGetAllMotion>(MSGType.MSGReqGetAllMotion, (session, msg) => session.send(
            new MSGResGetAllMotion { msgFlag = MSGFlag.SUCCESS, ls_motion = getContents(session, Flag.motionBeginToBuy) }, MSGType.MSGResGetAllMotion));
        on<MSGReqGetAllSound>(MSGType.MSGReqGetAllSound, (session, msg) => session.send(
            new MSGResGetAllSound { msgFlag = MSGFlag.SUCCESS, ls_sound = getContents(session, Flag.soundBeginToBuy) }, MSGType.MSGResGetAllSound));
        on<MSGReqGetAllPet>(MSGType.MSGReqGetAllPet, (session, msg) => session.send(
            new MSGResGetAllPet { msgFlag = MSGFlag.SUCCESS, ls_pet = getContents(session, Flag.petBeginToBuy) }, MSGType.MSGResGetAllPet));
        on<MSGReqUseContent>(MSGType.MSGReqUseContent, onMSGReqUseContent);
        on<MSGReqUnLoadContent>(MSGType.MSGReqUnLoadContent, onMSGReqUnLoadContent);
        on<MSGReqContentRandom>(MSGType.MSGReqContentRandom, onMSGReqContentRandom);
        on<MSGReqChangeName>(MSGType.MSGReqChangeName, onMSGReqChangeName);
        on<MSGReqBinding>(MSGType.MSGReqBinding, onMSGReqBinding);
        on<MSGReqRating>(MSGType.MSGReqRating, (session, msg) => session.account.rated = true);
        on<MSGReqVerifyPaySuccess>(MSGType.MSGReqVerifyPaySuccess, onMSGReqVerifyPaySuccess);

        // rented content that has run out is taken back as the role enters the hall, and the
        // client is told first, so that it can offer the renewal
        Action<Session, MemoryStream> enterHall = dic_handlers[MSGType.MSGReqEnterHall];
        on(MSGType.MSGReqEnterHall, (session, ms) =>
        {
            MSGReqEnterHall msg = Serializer.Deserialize<MSGReqEnterHall>(ms);
            ms.Position = 0;
            takeBackExpired(session, msg.roleId);
            enterHall(session, ms);
        });
    }

    #region content
    // the merchandise of a role's configs (props are the same for every role)
    public MerchaniseConfigModel getMerchandise(string roleId, string bigCategory, string merId)
    {
        IEnumerable<MerchaniseConfigModel> models = null;
        switch (bigCategory)
        {
            case Flag.dressBeginToBuy:
                models = config<DressConfigs>(Flag.configPath + roleId + "_" + Flag.dressXMLName).DressConfigModels;
                break;
            case Flag.motionBeginToBuy:
                models = config<MotionConfigs>(Flag.configPath + roleId + "_" + Flag.motionXMLName).MotionConfigModels;
                break;
            case Flag.soundBeginToBuy:
                models = config<SoundConfigs>(Flag.configPath + roleId + "_" + Flag.soundXMLName).SoundConfigModels;
                break;
            case Flag.petBeginToBuy:
                models = config<PetConfigs>(Flag.configPath + roleId + "_" + Flag.petXMLName).PetConfigModels;
                break;
            case Flag.propBeginToBuy:
                models = config<PropCardConfigs>(Flag.propcardConfigPath).PropCardConfigModels;
                break;
        }
        return models == null ? null : models.FirstOrDefault(item => item.Id == merId);
    }

    public List<Content> getRoleContents(Account account, string roleId)
    {
        List<Content> ls_content;
        if (!account.dic_contents.TryGetValue(roleId, out ls_content))
        {
            ls_content = new List<Content>();
            account.dic_contents[roleId] = ls_content;
        }
        return ls_content;
    }

    public Content getContent(Account account, string roleId, string category, string detailCategory)
    {
        return getRoleContents(account, roleId).FirstOrDefault(item => item.Category == category && item.DetailCategory == detailCategory);
    }

    // the role in the hall's content of one category
    private List<Content> getContents(Session session, string category)
    {
        return getRoleContents(session.account, session.role.RoleID).Where(item => item.Category == category).ToList();
    }

    // adds bought (or given) content for its days, as the client's Utils.addContent does
    private void addContent(Account account, string roleId, MerchaniseConfigModel mcm, int days)
    {
        Content content = getContent(account, roleId, mcm.BigCategroy, mcm.Categroy);
        if (content == null)
        {
            content = new Content();
            content.Category = mcm.BigCategroy;
            content.DetailCategory = mcm.Categroy;
            content.All = mcm.Id;
            content.PayState = GameConfig.getFormatDays(string.Empty, mcm.Id, days);
            getRoleContents(account, roleId).Add(content);
            return;
        }
        if (!content.All.Contains(mcm.Id))
        {
            content.All = content.All + "," + mcm.Id;
        }
        content.PayState = GameConfig.getFormatDays(content.PayState, mcm.Id, days);
    }

    // takes back every rented item of the role whose days are over, and tells the client which
    private void takeBackExpired(Session session, string roleId)
    {
        RolePlayerInfo role;
        if (session.account == null || roleId == null || !session.account.info.Dic_allRolesInfo.TryGetValue(roleId, out role))
        {
            return;
        }
        MSGUpdateMerchandisePass pass = new MSGUpdateMerchandisePass();
        bool expired = false;
        foreach (Content content in getRoleContents(session.account, roleId))
        {
            if (string.IsNullOrEmpty(content.PayState))
            {
                continue;
            }
            foreach (string payState in content.PayState.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                KeyValuePair<string, int> left = GameConfig.getLeftDayMerByPayState(payState);
                if (left.Value > 0)
                {
                    continue;
                }
                string id = left.Key;
                expired = true;
                content.PayState = GameConfig.removeContent(content.PayState, payState);
                content.All = GameConfig.removeContent(content.All, id);
                content.Used = GameConfig.removeContent(content.Used, id);
                content.Equip = GameConfig.removeContent(content.Equip, id);
                switch (content.Category)
                {
                    case Flag.dressBeginToBuy:
                        role.CurrentDress = GameConfig.removeContent(role.CurrentDress, id);
                        (pass.ls_dresses = pass.ls_dresses ?? new List<string>()).Add(id);
                        break;
                    case Flag.motionBeginToBuy:
                        role.CurrentWalkMotion = GameConfig.removeContent(role.CurrentWalkMotion, id);
                        role.CurrentIdleMotion = GameConfig.removeContent(role.CurrentIdleMotion, id);
                        (pass.ls_motion = pass.ls_motion ?? new List<string>()).Add(id);
                        break;
                    case Flag.soundBeginToBuy:
                        role.CurrentEntranceSound = GameConfig.removeContent(role.CurrentEntranceSound, id);
                        (pass.ls_sound = pass.ls_sound ?? new List<string>()).Add(id);
                        break;
                    case Flag.petBeginToBuy:
                        role.CurrentPet = GameConfig.removeContent(role.CurrentPet, id);
                        break;
                }
            }
        }
        getRoleContents(session.account, roleId).RemoveAll(item => string.IsNullOrEmpty(item.All));
        if (expired)
        {
            pass.updateRole = role;
            session.send(pass, MSGType.MSGUpdateMerchandisePass);
        }
    }
    #endregion

    #region purchase
    // the whole list is paid at once or refused; prices and days come from the same configs as
    // the client's
    private void onMSGReqPurchase(Session session, MSGReqPurchase msg)
    {
        Account account = session.account;
        MSGResPurchase res = new MSGResPurchase();
        res.ls_purchase = msg.ls_purchase;
        int coin = 0;
        int diamond = 0;
        List<MerchaniseConfigModel> ls_mcm = new List<MerchaniseConfigModel>();
        foreach (PurchaseModel pm in msg.ls_purchase)
        {
            MerchaniseConfigModel mcm = account.info.Dic_allRolesInfo.ContainsKey(pm.roleId ?? string.Empty) ? getMerchandise(pm.roleId, pm.bigCategory, pm.merId) : null;
            bool isProp = mcm is PropCardConfigModel;
            if (mcm == null || (isProp ? pm.numberOrIndex < 1 : pm.numberOrIndex < 0 || pm.numberOrIndex >= mcm.Prices.Length || pm.numberOrIndex >= mcm.Days.Length))
            {
                res.msgFlag = MSGFlag.FAIL;
                session.send(res, MSGType.MSGResPurchase);
                return;
            }
            int price = GameConfig.getCoinDiamondByMer(mcm, pm.numberOrIndex, pm.numberOrIndex);
            if (mcm.MPriceType.ToLower() == Flag.rmbPriceType)
            {
                diamond += price;
            }
            else if (mcm.MPriceType.ToLower() == Flag.coinPriceType)
            {
                coin += price;
            }
            else
            {
                res.msgFlag = MSGFlag.FAIL;
                session.send(res, MSGType.MSGResPurchase);
                return;
            }
            ls_mcm.Add(mcm);
        }
        if (account.info.Diamond < diamond)
        {
            res.msgFlag = MSGFlag.DIAMONDNOTENOUGH;
        }
        else if (account.info.Money < coin)
        {
            res.msgFlag = MSGFlag.COINNOTENOUGH;
        }
        else
        {
            account.info.Money -= coin;
            account.info.Diamond -= diamond;
            for (int i = 0; i < ls_mcm.Count; i++)
            {
                PurchaseModel pm = msg.ls_purchase[i];
                if (ls_mcm[i] is PropCardConfigModel)
                {
                    int number;
                    account.info.Dic_allProps.TryGetValue(pm.merId, out number);
                    account.info.Dic_allProps[pm.merId] = number + pm.numberOrIndex;
                }
                else
                {
                    addContent(account, pm.roleId, ls_mcm[i], ls_mcm[i].Days[pm.numberOrIndex]);
                }
            }
            res.msgFlag = MSGFlag.SUCCESS;
            res.minusCoinAndDiamond = new KeyValuePair<int, int>(coin, diamond);
        }
        session.send(res, MSGType.MSGResPurchase);
        if (res.msgFlag == MSGFlag.SUCCESS)
        {
            sendMoney(account);
        }
    }

    // a store receipt is never taken as paid: the money stays as it is, and the client hears so
    private void onMSGReqVerifyPaySuccess(Session session, MSGReqVerifyPaySuccess msg)
    {
        log.WriteLine("GameServer: pay receipt of " + session.playerId + " not accepted (unpaid)");
        sendMoney(session.account);
    }
    #endregion

    #region wardrobe
    // wearing or taking off a dress or pet (or a motion from the item box): the content's Used
    // list and the role's current outfit change as they do on the client
    private void onMSGReqUseContent(Session session, MSGReqUseContent msg)
    {
        RolePlayerInfo role = session.role;
        Content content = role == null ? null : getContent(session.account, role.RoleID, msg.category, msg.detailCategory);
        if (content == null || string.IsNullOrEmpty(msg.contentId) || !content.All.Contains(msg.contentId))
        {
            return;
        }
        content.Used = msg.used ? GameConfig.getFormatAloneContent(content.Used, msg.contentId, true) : GameConfig.removeContent(content.Used, msg.contentId);
        switch (msg.category)
        {
            case Flag.dressBeginToBuy:
                role.CurrentDress = GameConfig.useDress(role.CurrentDress, msg.contentId, msg.used);
                break;
            case Flag.petBeginToBuy:
                role.CurrentPet = GameConfig.useDress(role.CurrentPet, msg.contentId, msg.used);
                break;
            case Flag.motionBeginToBuy:
                if (msg.detailCategory == "行走动作")
                {
                    role.CurrentWalkMotion = GameConfig.useDress(role.CurrentWalkMotion, msg.contentId, msg.used);
                }
                if (msg.detailCategory == "空闲动作")
                {
                    role.CurrentIdleMotion = GameConfig.useDress(role.CurrentIdleMotion, msg.contentId, msg.used);
                }
                break;
        }
    }

    // equip (true) or unequip an item into its category's slots
    private void onMSGReqUnLoadContent(Session session, MSGReqUnLoadContent msg)
    {
        Content content = session.role == null ? null : getContent(session.account, session.role.RoleID, msg.category, msg.detailCategory);
        if (content == null || string.IsNullOrEmpty(msg.contentId) || !content.All.Contains(msg.contentId))
        {
            return;
        }
        content.Equip = msg.equip ? GameConfig.getFormatAloneContent(content.Equip, msg.contentId, false) : GameConfig.removeContent(content.Equip, msg.contentId);
    }

    private void onMSGReqContentRandom(Session session, MSGReqContentRandom msg)
    {
        Content content = session.role == null ? null : getContent(session.account, session.role.RoleID, msg.category, msg.detailCategory);
        if (content != null)
        {
            content.IsRandom = msg.isRandom;
        }
    }
    #endregion

    #region the account's own panels
    // renaming the role in the hall uses up one rename card
    private void onMSGReqChangeName(Session session, MSGReqChangeName msg)
    {
        Account account = session.account;
        MSGResChangeName res = new MSGResChangeName();
        res.newName = msg.newName;
        int cards;
        account.info.Dic_allProps.TryGetValue("changeName", out cards);
        Account named = getAccountByName(msg.newName);
        if (cards <= 0)
        {
            res.msgFlag = MSGFlag.DONOTHASCHANGENAMECARD;
        }
        else if (session.role == null || string.IsNullOrEmpty(msg.newName))
        {
            res.msgFlag = MSGFlag.NAMENOTAllOW;
        }
        else if (named != null)
        {
            res.msgFlag = MSGFlag.NAMEHASEXIST;
        }
        else
        {
            if (account.info.Name == session.role.Name)
            {
                account.info.Name = msg.newName;
            }
            session.role.Name = msg.newName;
            if (cards == 1)
            {
                account.info.Dic_allProps.Remove("changeName");
            }
            else
            {
                account.info.Dic_allProps["changeName"] = cards - 1;
            }
            res.msgFlag = MSGFlag.SUCCESS;
        }
        session.send(res, MSGType.MSGResChangeName);
    }

    // a guest account takes an account name and password of its own
    private void onMSGReqBinding(Session session, MSGReqBinding msg)
    {
        Account account = session.account;
        MSGResBinding res = new MSGResBinding();
        res.msgFlag = account.info.IsGuest ? refuseAccount(msg.userName, msg.password) : MSGFlag.FAIL;
        if (res.msgFlag == null)
        {
            dic_accounts.Remove(account.userName);
            account.userName = msg.userName;
            account.password = msg.password;
            account.info.IsGuest = false;
            dic_accounts[account.userName] = account;
            res.msgFlag = MSGFlag.SUCCESS;
        }
        session.send(res, MSGType.MSGResBinding);
    }
    #endregion
}
