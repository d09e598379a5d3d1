/*
 * Gathers the game's fixed strings and numbers in one static class. These are scene names,
 * relative paths of config files, keys for locally saved values, motion, sound, shop and target
 * labels, sprite names and player-facing messages. Ten messages reuse MSGFlag constants.
 * Everything is const except the runtime settings block, which is static state shared by every
 * scene and written while the game runs. isGameTutorial combines global game info with saved
 * settings each time it is read.
 */
using UnityEngine;

public static class Flag
{
    //场景名
    public const string WelcomeSceneName = "welcome";
    /// <summary>
    /// These values are used as scene names, so each one must match its scene's name exactly,
    /// including case.
    /// </summary>
    public const string LoadingSceneName = "loading";
    public const string chooseRoleSceneName = "chooseRole";
    public const string HallSceneName = "hall";

    //配置文件
    public const string configPath = "configs/";
    /// <summary>
    /// The paths under configs/ are relative. The entries from tipConfigPath to petXMLName carry no
    /// folder, so whatever code joins them to a root decides where they are looked for.
    /// </summary>
    public const string mapConfigPath = "configs/map.xml";
    public const string channelConfigPath = "configs/channel.xml";
    public const string playerFilePath = "configs/player.xml";
    public const string roleConfigPath = "configs/role.xml";
    public const string propcardConfigPath = "configs/propcard.xml";
    public const string otherpropcardConfigPath = "configs/otherpropcard.xml";
    public const string wayBlockConfigPath = "configs/wayblock.xml";
    public const string buffConfigPath = "configs/buff.xml";
    public const string choosesConfigPath = "configs/chooses.xml";
    public const string facesConfigPath = "configs/faces.xml";
    public const string payConfigPath = "configs/price.xml";
    public const string tipConfigPath = "tips.xml";
    public const string skillConfigPath = "skills.xml";
    public const string boneConfigPath = "bone.xml";
    public const string sensitiveWordsName = "SensitiveWords.txt";
    public const string dressXMLName = "dress.xml";
    public const string motionXMLName = "motion.xml";
    public const string soundXMLName = "sound.xml";
    public const string petXMLName = "pet.xml";
    /// <summary>
    /// The first-name and male-name entries are folders ending in a slash, while the female entry
    /// names a single txt file. A caller cannot treat the three entries the same way.
    /// </summary>
    public const string firstNameFileDir = "configs/firstname/";
    public const string secondNameFeMaleFileDir = "configs/femalename/femalename.txt";
    public const string secondNameMaleFileDir = "configs/malename/";

    //资源和骨骼名
    public const string attackrangeName = "attackrange";
    public const string chestpos = "chestpos";
    public const string palmpos = "palmpos";
    public const string origin = "origin";

    //本地保存的键
    public const string accountFlag = "account";
    public const string passwordFlag = "password";
    public const string serverIdFlag = "serverId";
    public const string loginNumFlag = "loginNum";
    public const string isRatingBefore = "isRatingBefore";
    public const string ratingTime = "ratingTime";
    public const string isGameurorial = "gameTutorial";
    public const string isHallTurorial = "hallTutorial";
    public const string isDressTurorial = "dressTutorial";
    /// <summary>
    /// yes and no are text values, not booleans, so they compare as strings.
    /// </summary>
    public const string yes = "yes";
    public const string no = "no";

    //动作类别
    public const string beAttackedMoPreCategory = "被人攻击动作";
    public const string beHelpedMoPreCategory = "被人帮助动作";
    public const string failMoPreCategory = "失败动作";
    public const string idelMoPreCategory = "空闲动作";
    public const string badBlockMoPreCategory = "遭遇不利路障动作";
    public const string goodBlockMoPreCategory = "遭遇有利路障动作";
    public const string useprop4MyselfMoPreCategory = "使用道具于自身动作";
    public const string useprop4OtherMoPreCategory = "使用道具于对方动作";
    public const string useprop4RoadMoPreCategory = "使用道具于路面动作";
    public const string victoryMoPreCategory = "胜利动作";
    public const string walkMoPreCategory = "行走动作";
    public const string stunMoPreCategory = "晕眩动作";

    //声音类别
    public const string enterSoPreCategory = "入场音";
    public const string beAttackedSoPreCategory = "被人攻击声音";
    public const string beHelpedSoPreCategory = "被人帮助声音";
    public const string goodBlockSoPreCategory = "遭遇有利路障声音";
    public const string badBlockSoPreCategory = "遭遇不利路障声音";
    public const string victorySoPreCategory = "胜利声音";
    public const string failSoPreCategory = "失败声音";
    public const string usegoodChooseSoPreCategory = "使用好选择";
    public const string usebadChooseSoPreCategory = "使用坏选择";

    //商品大类
    public const string dressBeginToBuy = "装扮";
    public const string motionBeginToBuy = "动作";
    public const string soundBeginToBuy = "声音";
    public const string propBeginToBuy = "道具";
    public const string petBeginToBuy = "宠物";

    //道具目标
    public const string myselfTarget = "myself";
    public const string otherTarget = "other";
    public const string roadTarget = "road";

    /// <summary>
    /// Price kinds and other short tags. add and remove are plain words, not operations.
    /// </summary>
    public const string rmbPriceType = "rmb";
    public const string coinPriceType = "coin";
    public const string backgroundCategory = "bg";
    public const string faceCategory = "face";
    public const string add = "add";
    public const string remove = "remove";

    //数值
    public const int landlordNum = 3;
    public const int survivalNum = 4;
    public const int escapeNum = 4;
    public const int teamNum = 4;
    public const int requestRoomNum = 6;
    public const int packageRowCount = 4;
    public const int newDay = 7;
    public const int loginNumShowBind = 3;
    public const int loginNumShowRating = 5;
    public const float timeoutTime = 15f;
    public const float prepareTimeoutTime = 20f;
    public const float delayToHallSec = 3f;

    //图片名
    public const string coinName = "coin";
    public const string zuanshiName = "zuanshi";
    public const string trusteeshipNormal = "trusteeship";
    public const string canceltrusteeshipNormal = "canceltrusteeship";
    public const string gudingshijiaoName = "gudingshijiao";
    public const string suodingshijiaoName = "suodingshijiao";
    public const string youdongshijiaoName = "youdongshijiao";
    public const string landlordPicName = "landlord";
    public const string survivalPicName = "survival";
    public const string escapePicName = "escape";
    public const string teamPicName = "team";
    public const string landlordbgNormalName = "landlordbg_normal";
    public const string landlordbgPressName = "landlordbg_press";
    public const string survivalbgNormalName = "survivalbg_normal";
    public const string survivalbgPressName = "survivalbg_press";
    public const string escapebgNormalName = "escapebg_normal";
    public const string escapebgPressName = "escapebg_press";
    public const string purchaseNormalName = "purchase_normal";
    public const string purchasePressName = "purchase_press";
    public const string temporaryNormalName = "temporary_normal";
    public const string temporaryPressName = "temporary_press";
    public const string hasPurchaseNormalName = "haspurchase_normal";
    public const string scoreItemBgMyself = "scorebg_myself";
    public const string scoreItemBgOther = "scorebg_other";
    public const string victName = "victory";
    public const string failName = "fail";

    //图片名或文字
    public const string roomPlayingName = "游戏中";
    public const string roomWatingName = "等待玩家";
    public const string scoreItemVictName = "胜利";
    public const string scoreItemFailName = "失败";

    //模式名
    public const string survivalName = "生存模式";
    public const string landlordName = "谁是地主模式";
    public const string escapeName = "逃亡模式";
    public const string teamName = "团队模式";

    //提示文字
    public const string accountNotAllow = MSGFlag.ACCOUNTNOTAllOW;
    public const string passwordNotAllow = MSGFlag.PASSWORDNOTAllOW;
    public const string nameIsWrong = MSGFlag.NAMENOTAllOW;
    public const string coinNotEnough = MSGFlag.COINNOTENOUGH;
    public const string diamondNotEnough = MSGFlag.DIAMONDNOTENOUGH;
    public const string beDefend = MSGFlag.BEDEFEND;
    public const string hasSlientBuff = MSGFlag.HASSlient;
    public const string wayHasBlock = MSGFlag.WAYHASBLOCK;
    public const string notHasChangeNamePurchase = MSGFlag.DONOTHASCHANGENAMECARD;
    public const string roomIsNotExist = MSGFlag.ROOMNOTEXIST;
    /// <summary>
    /// The rest are literal player-facing texts with no MSGFlag counterpart.
    /// </summary>
    public const string beKicked = "你已被踢出房间";
    public const string bindingSuccess = "绑定成功";
    public const string cannotTargetEnemy = "该道具不能对敌人使用";
    public const string cannotTargetFriend = "该道具不能对队友使用";
    public const string cannotTargetMyself = "不能对自己使用";
    public const string changeNameSuccess = "改名成功";
    public const string connectClose = "与服务器的连接已断开";
    public const string connecting = "正在连接服务器...";
    public const string connetToServerFail = "连接服务器失败";
    public const string exitGame = "游戏正在进行,确定退出吗?";
    public const string exitGameSingle = "确定退出本局游戏吗?";
    public const string funcNotOpen = "功能暂未开放";
    public const string gettingServerList = "正在获取服务器列表...";
    public const string hasAddToMert = "已在购物车中";
    public const string hasBeFrind = "你们已经是好友";
    public const string hasBigVersion = "有新版本,请下载安装";
    public const string hasContainsPlayer = "该玩家已在列表中";
    public const string hasPurchase = "已经购买";
    public const string initing = "正在初始化...";
    public const string inputRoomNum = "请输入房间号";
    public const string loadingResources = "正在加载资源...";
    public const string loginTitle = "登录";
    public const string registerTitle = "注册";
    public const string registNewUser = "注册新用户";
    public const string meccartNoMer = "购物车是空的";
    public const string meccartPassTitle = "到期续费";
    public const string meccartTitle = "购物车";
    public const string notEnoughCoinOrDiamond = "刮刮币或钻石不足";
    public const string orderingState = "选择顺序";
    public const string passwordNotEqual = "两次输入的密码不一致";
    public const string pleaseChooseRole = "请先选择角色";
    public const string pleaseCreateRole = "请先创建角色";
    public const string pleaseSetName = "请输入名字";
    public const string prepareState = "准备中";
    public const string purchaseSuccess = "购买成功";
    public const string reqAddUFriend = "请求添加你为好友";
    public const string roomNameIsWrong = "房间名不合法";
    public const string targetIsToFar = "目标太远";
    public const string useName = "使用";
    public const string unuseName = "卸下";
    public const string verifying = "正在检查版本...";

    //运行时设置
    public static string appstoreUrl;
    public static bool hasEnter;
    public static bool hasInitPrice;
    public static ServerConfigs serverConfigs;

    //服务器开的教程局,且本机还没有做完游戏教程
    public static bool isGameTutorial
    {
        get
        {
            // True only when game info exists, it is marked as a tutorial, and the isGameurorial
            // key has never been saved. The null check comes first, so the property is false
            // before any game info is set.
            return GlobalController.gameInfo != null && GlobalController.gameInfo.IsTutorial && !PlayerPrefs.HasKey(isGameurorial);
        }
    }
}
