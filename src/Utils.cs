/*
 * Loads game data into static fields and offers static helpers that read it. Coroutines on one
 * MonoBehaviour instance read XML configuration files and UI atlas asset bundles into those
 * fields. The helpers then query the fields, format display strings, check user input, and update
 * the local player's props, purchases and saved login. Loading runs in three phases: init for
 * startup data, initHallConfigs for role-dependent shop data, and initGameConfigs for in-match
 * data. Each phase starts its loaders 0.1 seconds apart, and each loader that runs adds one to
 * currentInitProgress, which the readiness checks compare with fixed totals. Loaders skip fields
 * that are already set and the clear methods null them, so lookups must wait for the matching
 * phase.
 */
using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;
using System.Linq;

public class Utils : MonoBehaviour
{
    public const string APP_ID = "0000000000";

    /// <summary>
    /// Static slot that clearGameConfigs unloads with Unload(true) and resets to null; the atlas
    /// loaders below declare a local of the same name, which hides this field, so they never write
    /// it.
    /// </summary>
    public static AssetBundle bundle;

    /// <summary>
    /// Shared load counter. Every loader adds one when it finishes. initHallConfigs and
    /// initGameConfigs reset it to 0 before their phase, and the readiness checks then compare it
    /// for exact equality with 14 or 4, so each loader in a phase must add exactly one per run.
    /// </summary>
    public static int currentInitProgress;

    /// <summary>
    /// Created in init; isNameCorrect uses it, so init must run before any name check.
    /// </summary>
    private static FoundationHelper.FilterWord filter;

    /// <summary>
    /// Word list filled by initSenstiveName. It stays null until that coroutine finishes, and
    /// isNameCorrect passes it straight to the filter.
    /// </summary>
    private static string[] senstiveNames;

    //地图配置文件
    public static MapConfigs mapConfigs;

    //渠道控制文件
    public static ChannelConfigs channelConfigs;

    //玩家初始文件
    public static PlayerConfigs playerConfigs;

    //角色文件
    public static RoleConfigs roleConfigs;

    //道具文件
    public static PropCardConfigs propCardConfigs;

    //其他道具
    public static OtherPropCardConfigs otherPropCardConfigs;

    //路障文件
    public static WayBlockConfigs wayBlockConfigs;

    //BUFF文件
    public static BuffConfigs buffConfigs;

    //选项文件
    public static ChooseConfigs chooseConfigs;

    /// <summary>
    /// Filled at startup; getRandomTipConfigModel indexes into its model array.
    /// </summary>
    public static TipConfigs tipConfigs;

    /// <summary>
    /// Filled last in the startup phase; getSkillConfigModel searches it by id.
    /// </summary>
    public static SkillConfigs skillConfigs;

    /// <summary>
    /// Filled at startup; getBoneConfigByElementId searches it by element id.
    /// </summary>
    public static BoneConfigs boneConfigs;

    //表情配置文件
    public static FaceConfigs facesConfigs;

    /// <summary>
    /// Loaded at the end of the hall phase. clearHallConfig never nulls it, so it persists across
    /// hall reloads.
    /// </summary>
    public static PayConfigs payConfigs;

    //皮肤图集(这里看主界面图片的时候都用到)
    public static UIAtlas contentAltas;

    //Buff图集（这里是保存buff的图集文件，游戏中用到）
    public static UIAtlas buffAltas;

    //道具图集
    public static UIAtlas propAltas;

    //商店中道具图集
    public static UIAtlas propshopAltas;

    //商店中声音缩略图
    public static UIAtlas soundshopAltas;

    //商店中的动作缩略图
    public static UIAtlas motionshopAltas;

    //商店中的背景缩略图
    public static UIAtlas bgshopAltas;

    //商店中的宠物缩略图
    public static UIAtlas petshopAltas;

    //可选地图的缩略图
    public static UIAtlas mapThumbAltas;

    //可选地图的图片
    public static UIAtlas mapAltas;

    //皮肤配置文件
    public static DressConfigs dressConfigs;

    //动作配置文件
    public static MotionConfigs motionConfigs;

    //声音配置文件
    public static SoundConfigs soundConfigs;

    //宠物配置文件
    public static PetConfigs petConfigs;

    /// <summary>
    /// Entry point for the startup phase. The filter is built here, before the loaders start, so
    /// that name checks have an object to work on once the word list arrives.
    /// </summary>
    public void init()
    {
        filter= new FoundationHelper.FilterWord();
        StartCoroutine(minit());
    }

    /// <summary>
    /// Starts each startup loader, then waits 0.1 seconds before starting the next. StartCoroutine
    /// runs a loader at once up to its first yield. A loader that reads a local file therefore
    /// finishes inside the call, and only the WWW branch spreads across frames. The skill and
    /// sensitive-word loaders start in the same frame with no pause between them.
    /// </summary>
    IEnumerator minit()
    {
        StartCoroutine(initPlayerConfigs());
        yield return new WaitForSeconds(0.1f);

        StartCoroutine(initRoleConfigs());
        yield return new WaitForSeconds(0.1f);

        StartCoroutine(initChannelConfigs());
        yield return new WaitForSeconds(0.1f);

        StartCoroutine(initPropCardConfigs());
        yield return new WaitForSeconds(0.1f);
        StartCoroutine(initPropAltas());
        yield return new WaitForSeconds(0.1f);



        StartCoroutine(initFaceConfigs());
        yield return new WaitForSeconds(0.1f);

        StartCoroutine(initBoneConfigs());
        yield return new WaitForSeconds(0.1f);

        StartCoroutine(initTipConfigs());
        yield return new WaitForSeconds(0.1f);

        StartCoroutine(initSkillConfigs());

        StartCoroutine(initSenstiveName());
    }

    /// <summary>
    /// Skips the game phase when the counter already equals 4. Otherwise it resets the counter so
    /// the four game loaders can count it up to exactly 4 again.
    /// </summary>
    public void initGameConfigs()
    {
        if (isGameConfigReady())
        {
            return;
        }
        currentInitProgress = 0;
        StartCoroutine(initGameRes());
    }

    /// <summary>
    /// Game phase: way blocks, buffs, choices and then the buff atlas, four counted loads in total.
    /// That total is what isGameConfigReady expects.
    /// </summary>
    IEnumerator initGameRes()
    {
        StartCoroutine(initWayBlockConfigs());

        yield return new WaitForSeconds(0.1f);

        StartCoroutine(initBuffConfigs());

        yield return new WaitForSeconds(0.1f);

        StartCoroutine(initChooseConfigs());

        yield return new WaitForSeconds(0.1f);
        //背景图集不能用Resource加载整张图片，所以使用此种方式加载
        StartCoroutine(initBuffAltas());
        yield return new WaitForSeconds(0.1f);
    }

    /// <summary>
    /// Resets the counter with no early exit, so every call reruns the hall loaders. Loaders whose
    /// field is still set do not reload.
    /// </summary>
    public void initHallConfigs()
    {
        currentInitProgress = 0;
        StartCoroutine(initHallRes());
    }

    /// <summary>
    /// Nulls the role-dependent hall data so that the next initHallRes reloads it, for example
    /// after the role changes. Pet and pay configs stay loaded, but their loaders count even when
    /// they skip. A rerun after this call therefore counts 12 reloads plus 2 skips, still 14.
    /// </summary>
    public static void clearHallConfig()
    {
        contentAltas = null;
        dressConfigs = null;
        motionConfigs = null;
        soundConfigs = null;
        mapConfigs = null;
        propshopAltas = null;
        soundshopAltas = null;
        motionshopAltas = null;
        bgshopAltas = null;
        petshopAltas = null;
        mapThumbAltas = null;
        mapAltas = null;
    }

    /// <summary>
    /// Nulls the four game-phase fields so that the next initGameConfigs reloads them and counts
    /// back to 4. Unload(true) also destroys the objects loaded from the stored bundle.
    /// </summary>
    public static void clearGameConfigs()
    {
        wayBlockConfigs = null;
        buffConfigs = null;
        chooseConfigs = null;
        buffAltas = null;
        if (bundle != null)
        {
            bundle.Unload(true);
            bundle = null;
        }
    }

    /// <summary>
    /// Hall phase: content atlas, the role's dress, motion, sound and pet configs, maps, seven shop
    /// and map atlases, and pay configs. That makes 14 counted steps, matching isHallConfigReady.
    /// The content atlas and the per-role configs read GlobalController.rolePlayerInfo, so a role
    /// must be set before this runs.
    /// </summary>
    IEnumerator initHallRes()
    {
        StartCoroutine(initContentAltas());

        yield return new WaitForSeconds(0.1f);

        StartCoroutine(initDressConfigs());

        yield return new WaitForSeconds(0.1f);

        StartCoroutine(initMotionConfigs());

        yield return new WaitForSeconds(0.1f);

        StartCoroutine(initSoundConfigs());

        yield return new WaitForSeconds(0.1f);

        StartCoroutine(initPetConfigs());

        yield return new WaitForSeconds(0.1f);

        StartCoroutine(initMapConfigs());

        yield return new WaitForSeconds(0.1f);

        StartCoroutine(initPropShopAltas());

        yield return new WaitForSeconds(0.1f);

        StartCoroutine(initSoundShopAltas());

        yield return new WaitForSeconds(0.1f);
        StartCoroutine(initMotionShopAltas());
        yield return new WaitForSeconds(0.1f);

        StartCoroutine(initBGhopAltas());

        yield return new WaitForSeconds(0.1f);

        StartCoroutine(initPetShopAltas());

        yield return new WaitForSeconds(0.1f);

        StartCoroutine(initMapThumbAltas());

        yield return new WaitForSeconds(0.1f);

        StartCoroutine(initMapAltas());

        yield return new WaitForSeconds(0.1f);

        StartCoroutine(initPayConfigs());
    }

    /// <summary>
    /// Mirror of hidePanel. The object is activated first and then moved to the front of the NGUI
    /// depth order.
    /// </summary>
    public static void showPanel(UIPanel uiPanel)
    {
        uiPanel.gameObject.SetActive(true);
        NGUITools.BringForward(uiPanel.gameObject);
    }

    /// <summary>
    /// Pushes the panel back in the depth order while it is still active, then deactivates it.
    /// </summary>
    public static void hidePanel(UIPanel uiPanel)
    {
        NGUITools.PushBack(uiPanel.gameObject);
        uiPanel.gameObject.SetActive(false);
    }

    //是否是有效的账号输入（6到20位字母、数字或符号）
    public static bool isMatchAccount(string account)
    {
        // Anchored at both ends, so the whole string must be 6 to 20 characters from the bracketed
        // set. A 5-character or 21-character string fails, and so does any space or non-ASCII
        // character.
        Regex regex = new Regex("^[0-9a-zA-Z`~!@#$%\\^&*()_+-={}|\\[\\]:\";'<>?,.]{6,20}$");
        return regex.IsMatch(account);
    }

    /// <summary>
    /// Uses the same pattern as isMatchAccount, so passwords follow exactly the account rules.
    /// </summary>
    public static bool isMatchPassword(string password)
    {
        Regex regex = new Regex("^[0-9a-zA-Z`~!@#$%\\^&*()_+-={}|\\[\\]:\";'<>?,.]{6,20}$");
        return regex.IsMatch(password);
    }

    /// <summary>
    /// Checks three things in order: not empty, a weighted length of 4 to 12 from getTrueLength,
    /// and only CJK ideographs, ASCII letters or digits. For example, two Chinese characters weigh
    /// 4 and pass, "abc" weighs 3 and fails, and seven Chinese characters weigh 14 and fail.
    /// </summary>
    public static bool isMatchName(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        //中文算两个字
        if (getTrueLength(name) < 4)
        {
            return false;
        }

        //中文算两个字
        if (getTrueLength(name) > 12)
        {
            return false;
        }

        Regex regex = new Regex("^[\\u4E00-\\u9FFFA-Za-z0-9]+$");
        return regex.IsMatch(name);
    }

    /// <summary>
    /// Returns false when the filter finds any word from senstiveNames in the text. It relies on
    /// init having created the filter and on initSenstiveName having filled the list.
    /// </summary>
    public static bool isNameCorrect(string sourceText)
    {
        filter.SourctText = sourceText;
        if (filter.hasFilter(senstiveNames))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Only checks that the weighted length is 2 to 20, with no character rules. A single Chinese
    /// character weighs 2 and passes, while the single letter "a" fails.
    /// </summary>
    public static bool isMatchRoomName(string roomName)
    {
        if (string.IsNullOrEmpty(roomName))
        {
            return false;
        }

        if (getTrueLength(roomName) < 2)
        {
            return false;
        }

        if (getTrueLength(roomName) > 20)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Pattern shared by every XML loader below. It does nothing when the field is already set.
    /// Otherwise it builds the path with getFilePath. A path with a URL scheme is fetched with WWW
    /// and the downloaded bytes are deserialized; a plain path is deserialized directly from disk
    /// in the same frame. Either way, the counter rises by one only after a real load.
    /// </summary>
    IEnumerator initMapConfigs()
    {
        if (mapConfigs == null)
        {
            XmlSerializerUtils<MapConfigs> xmlSerializer = new XmlSerializerUtils<MapConfigs>();
            string filePath = getFilePath(Flag.mapConfigPath);
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                byte[] buffer = www.bytes;
                mapConfigs = xmlSerializer.DeSerializeObject<MapConfigs>(buffer);
            }
            else
            {
                mapConfigs = xmlSerializer.Deserialize(filePath);
            }
            currentInitProgress++;
        }
    }

    /// <summary>
    /// Startup loader for channel settings.
    /// </summary>
    IEnumerator initChannelConfigs()
    {
        if (channelConfigs == null)
        {
            XmlSerializerUtils<ChannelConfigs> xmlSerializer = new XmlSerializerUtils<ChannelConfigs>();
            string filePath = getFilePath(Flag.channelConfigPath);
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                byte[] buffer = www.bytes;
                channelConfigs = xmlSerializer.DeSerializeObject<ChannelConfigs>(buffer);
            }
            else
            {
                channelConfigs = xmlSerializer.Deserialize(filePath);
            }
            currentInitProgress++;
        }
    }

    /// <summary>
    /// Startup loader that runs first. getBasePlayerInfo later reads its starting money and prop
    /// cards.
    /// </summary>
    IEnumerator initPlayerConfigs()
    {
        if (playerConfigs == null)
        {
            XmlSerializerUtils<PlayerConfigs> xmlSerializer = new XmlSerializerUtils<PlayerConfigs>();
            string filePath = getFilePath(Flag.playerFilePath);
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                byte[] buffer = www.bytes;
                playerConfigs = xmlSerializer.DeSerializeObject<PlayerConfigs>(buffer);
            }
            else
            {
                playerConfigs = xmlSerializer.Deserialize(filePath);
            }
            currentInitProgress++;
        }

    }

    /// <summary>
    /// Startup loader for role data. getRoleBaseInfoByID and getRoleConfigModel dereference the
    /// result.
    /// </summary>
    IEnumerator initRoleConfigs()
    {
        if (roleConfigs == null)
        {
            XmlSerializerUtils<RoleConfigs> xmlSerializer = new XmlSerializerUtils<RoleConfigs>();
            string filePath = getFilePath(Flag.roleConfigPath);
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                byte[] buffer = www.bytes;
                roleConfigs = xmlSerializer.DeSerializeObject<RoleConfigs>(buffer);
            }
            else
            {
                roleConfigs = xmlSerializer.Deserialize(filePath);
            }
            currentInitProgress++;
        }

    }

    /// <summary>
    /// Startup loader. Prop card configs are also a shop source for getMCMbyCatAndId, so they are
    /// available before the hall phase.
    /// </summary>
    IEnumerator initPropCardConfigs()
    {
        if (propCardConfigs == null)
        {
            XmlSerializerUtils<PropCardConfigs> xmlSerializer = new XmlSerializerUtils<PropCardConfigs>();
            string filePath = getFilePath(Flag.propcardConfigPath);
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                byte[] buffer = www.bytes;
                propCardConfigs = xmlSerializer.DeSerializeObject<PropCardConfigs>(buffer);
            }
            else
            {
                propCardConfigs = xmlSerializer.Deserialize(filePath);
            }
            currentInitProgress++;
        }

    }

    /// <summary>
    /// Same pattern for the other prop cards. None of the three phase coroutines starts it.
    /// </summary>
    IEnumerator initOtherPropCardConfigs()
    {
        if (otherPropCardConfigs == null)
        {
            XmlSerializerUtils<OtherPropCardConfigs> xmlSerializer = new XmlSerializerUtils<OtherPropCardConfigs>();
            string filePath = getFilePath(Flag.otherpropcardConfigPath);
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                byte[] buffer = www.bytes;
                otherPropCardConfigs = xmlSerializer.DeSerializeObject<OtherPropCardConfigs>(buffer);
            }
            else
            {
                otherPropCardConfigs = xmlSerializer.Deserialize(filePath);
            }
            currentInitProgress++;
        }

    }

    /// <summary>
    /// First game-phase loader. isGoodBlock, isBadBlock and getWayBlockConfig need its data.
    /// </summary>
    IEnumerator initWayBlockConfigs()
    {
        if (wayBlockConfigs == null)
        {
            XmlSerializerUtils<WayBlockConfigs> xmlSerializer = new XmlSerializerUtils<WayBlockConfigs>();
            string filePath = getFilePath(Flag.wayBlockConfigPath);
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                byte[] buffer = www.bytes;
                wayBlockConfigs = xmlSerializer.DeSerializeObject<WayBlockConfigs>(buffer);
            }
            else
            {
                wayBlockConfigs = xmlSerializer.Deserialize(filePath);
            }
            currentInitProgress++;
        }

    }

    /// <summary>
    /// Game-phase loader; getBuffConfigModel searches its MBuffConfigModels.
    /// </summary>
    IEnumerator initBuffConfigs()
    {
        if (buffConfigs == null)
        {
            XmlSerializerUtils<BuffConfigs> xmlSerializer = new XmlSerializerUtils<BuffConfigs>();
            string filePath = getFilePath(Flag.buffConfigPath);
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                byte[] buffer = www.bytes;
                buffConfigs = xmlSerializer.DeSerializeObject<BuffConfigs>(buffer);
            }
            else
            {
                buffConfigs = xmlSerializer.Deserialize(filePath);
            }
            currentInitProgress++;
        }

    }

    /// <summary>
    /// Game-phase loader; getChooseConfigModel needs its data.
    /// </summary>
    IEnumerator initChooseConfigs()
    {
        if (chooseConfigs == null)
        {
            XmlSerializerUtils<ChooseConfigs> xmlSerializer = new XmlSerializerUtils<ChooseConfigs>();
            string filePath = getFilePath(Flag.choosesConfigPath);
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                byte[] buffer = www.bytes;
                chooseConfigs = xmlSerializer.DeSerializeObject<ChooseConfigs>(buffer);
            }
            else
            {
                chooseConfigs = xmlSerializer.Deserialize(filePath);
            }
            currentInitProgress++;
        }
    }

    /// <summary>
    /// Startup loader for the tip list that getRandomTipConfigModel draws from.
    /// </summary>
    IEnumerator initTipConfigs()
    {
        if (tipConfigs == null)
        {
            XmlSerializerUtils<TipConfigs> xmlSerializer = new XmlSerializerUtils<TipConfigs>();
            string filePath = getFilePath(Flag.tipConfigPath);
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                byte[] buffer = www.bytes;
                tipConfigs = xmlSerializer.DeSerializeObject<TipConfigs>(buffer);
            }
            else
            {
                tipConfigs = xmlSerializer.Deserialize(filePath);
            }
            currentInitProgress++;
        }
    }

    /// <summary>
    /// Startup loader; getSkillConfigModel dereferences skillConfigs without a null check.
    /// </summary>
    IEnumerator initSkillConfigs()
    {
        if (skillConfigs == null)
        {
            XmlSerializerUtils<SkillConfigs> xmlSerializer = new XmlSerializerUtils<SkillConfigs>();
            string filePath = getFilePath(Flag.skillConfigPath);
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                byte[] buffer = www.bytes;
                skillConfigs = xmlSerializer.DeSerializeObject<SkillConfigs>(buffer);
            }
            else
            {
                skillConfigs = xmlSerializer.Deserialize(filePath);
            }
            currentInitProgress++;
        }
    }

    /// <summary>
    /// Loads the sensitive-word list with no already-loaded check and no counter increment, so it
    /// neither blocks nor feeds any readiness total. The text is split on commas and semicolons,
    /// dropping empty pieces: "a,b;;c" becomes a, b and c. A local path is read synchronously in
    /// full through a StreamReader that the using block closes.
    /// </summary>
    IEnumerator initSenstiveName()
    {
        string filePath = getFilePath(Flag.configPath + Flag.sensitiveWordsName);
        if (filePath.Contains("://"))
        {
            WWW www = new WWW(filePath);
            yield return www;
            string names = www.text;
            senstiveNames = names.Split(new string[] {",", ";"}, System.StringSplitOptions.RemoveEmptyEntries);
        }
        else
        {
            FileInfo fi1 = new FileInfo(filePath);
            using (StreamReader sr = fi1.OpenText())
            {
                string tmpFirstName = sr.ReadToEnd();
                senstiveNames = tmpFirstName.Split(new string[] {",", ";"}, System.StringSplitOptions.RemoveEmptyEntries);
            }
        }
    }

    /// <summary>
    /// Loads the prefab named by fxId from the Resources folder fxEffect and returns a new
    /// instance. If no prefab has that name, Load returns null and Instantiate throws.
    /// </summary>
    public static GameObject getSkillEffect(string fxId)
    {
        return Instantiate(Resources.Load("fxEffect/" + fxId) as GameObject);
    }

    /// <summary>
    /// Returns the first skill with a matching id, or null if none matches.
    /// </summary>
    public static SkillConfigModel getSkillConfigModel(string id)
    {
        SkillConfigModel skillConfigModel = skillConfigs.SkillConfigModels.Where(item => item.Id == id).FirstOrDefault();
        return skillConfigModel;
    }

    /// <summary>
    /// Picks a uniform index in [0, length) with a freshly seeded Random. An empty tip array
    /// throws, because Next(0, 0) returns 0 and index 0 is out of range.
    /// </summary>
    public static TipConfigModel getRandomTipConfigModel()
    {
        System.Random random = new System.Random();
        int index = random.Next(0, tipConfigs.TipConfigModels.Length);
        return tipConfigs.TipConfigModels[index];
    }

    /// <summary>
    /// Prefixes the random tip text with a fixed label; it needs tipConfigs to be loaded and
    /// non-empty.
    /// </summary>
    public static string getFormatRandomTip()
    {
        return "tips:" + getRandomTipConfigModel().Tip;
    }

    /// <summary>
    /// Startup loader for the bone data that getBoneConfigByElementId reads.
    /// </summary>
    IEnumerator initBoneConfigs()
    {
        if (boneConfigs == null)
        {
            XmlSerializerUtils<BoneConfigs> xmlSerializer = new XmlSerializerUtils<BoneConfigs>();
            string filePath = getFilePath(Flag.boneConfigPath);
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                byte[] buffer = www.bytes;
                boneConfigs = xmlSerializer.DeSerializeObject<BoneConfigs>(buffer);
            }
            else
            {
                boneConfigs = xmlSerializer.Deserialize(filePath);
            }
            currentInitProgress++;
        }
    }

    /// <summary>
    /// Matches on ElementId, not Id, and returns null when nothing matches.
    /// </summary>
    public static BoneConfigModel getBoneConfigByElementId(string elementId)
    {
        return boneConfigs.BoneConfigModels.Where (item => item.ElementId == elementId).FirstOrDefault ();
    }


    /// <summary>
    /// Startup loader for the face data that addMFace reads through getFaceConfigById.
    /// </summary>
    IEnumerator initFaceConfigs()
    {
        if (facesConfigs == null)
        {
            XmlSerializerUtils<FaceConfigs> xmlSerializer = new XmlSerializerUtils<FaceConfigs>();
            string filePath = getFilePath(Flag.facesConfigPath);
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                byte[] buffer = www.bytes;
                facesConfigs = xmlSerializer.DeSerializeObject<FaceConfigs>(buffer);
            }
            else
            {
                facesConfigs = xmlSerializer.Deserialize(filePath);
            }
            currentInitProgress++;
        }
    }

    /// <summary>
    /// Last hall-phase loader. Unlike most loaders it counts even when payConfigs is already set,
    /// so a hall rerun after clearHallConfig still reaches 14.
    /// </summary>
    IEnumerator initPayConfigs()
    {
        if (payConfigs == null)
        {
            XmlSerializerUtils<PayConfigs> xmlSerializer = new XmlSerializerUtils<PayConfigs>();
            string filePath = getFilePath(Flag.payConfigPath);
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                byte[] buffer = www.bytes;
                payConfigs = xmlSerializer.DeSerializeObject<PayConfigs>(buffer);
            }
            else
            {
                payConfigs = xmlSerializer.Deserialize(filePath);
            }
            currentInitProgress++;
        }
        else
        {
            currentInitProgress++;

        }
    }

    //通过表情ID获取表情配置对象
    public static FaceConfigModel getFaceConfigById(string faceId)
    {
        // Returns null for an unknown id. addMFace then fails when it reads that null model.
        return facesConfigs.FaceConfigModels.Where(item => item.Id == faceId).FirstOrDefault();
    }

    //为游戏角色添加表情序列帧
    public static void addFace(GameObject roleobj, string roleId, string currentDress)
    {
        // Turns role and dress into a face id with getFace, then builds the face animation.
        string mFace = getFace(roleId, currentDress);
        addMFace(roleobj, mFace);
    }

    /// <summary>
    /// Replaces any existing MyAniSprite with a fresh one configured from the face config. Destroy
    /// takes effect only at the end of the frame, so the new component is held in the local
    /// variable rather than fetched again. init is called last, after every timing and grid field
    /// is set.
    /// </summary>
    public static void addMFace(GameObject roleobj, string face)
    {
        FaceConfigModel faceConfigModel = getFaceConfigById(face);
        MyAniSprite myAniSp = roleobj.GetComponent<MyAniSprite>();
        if (myAniSp != null)
        {
            Destroy(myAniSp);
        }
        myAniSp = roleobj.AddComponent<MyAniSprite>();
        myAniSp.totalWaitTime = faceConfigModel.TotalWaitTime;
        myAniSp.coloumSize = faceConfigModel.ColoumSize;
        myAniSp.rowSize = faceConfigModel.RowSize;
        myAniSp.totalFrames = faceConfigModel.TotalFrames;
        myAniSp.framesPerSeconds = faceConfigModel.FramesPerSecond;
        myAniSp.init();
    }

    /// <summary>
    /// Loads the role-specific atlas bundle, named roleId plus ThumbAtlas.assetbundle, from the
    /// thumbAltas folder. It counts before unpacking the bundle. Unload(false) frees the bundle
    /// data but keeps the atlas object it produced, so contentAltas stays usable. Dress thumbnails
    /// that getThumbName prefixes with the role id come from this atlas.
    /// </summary>
    IEnumerator initContentAltas()
    {
        string roleId = GlobalController.rolePlayerInfo.RoleID;
        if (null == contentAltas)
        {
            string filePath = Path.Combine(getPlatformPath("thumbAltas"), getRoleThumbAltas(roleId));
            WWW www = new WWW(filePath);
            yield return www;
            if (www.isDone)
            {
                currentInitProgress++;
                AssetBundle bundle = www.assetBundle;
                contentAltas = ((GameObject)bundle.mainAsset).GetComponent<UIAtlas>();
                bundle.Unload(false);
            }
        }
    }

    /// <summary>
    /// Atlas loaders follow one pattern: skip if already set, fetch the bundle URL from
    /// getPlatformPath, take the UIAtlas component from the main asset, unload only the bundle
    /// data, then count. The buff atlas is the fourth game-phase count.
    /// </summary>
    IEnumerator initBuffAltas()
    {
        if (null == buffAltas)
        {
            string filePath = Path.Combine(getPlatformPath("thumbAltas"), "buffAtlas.assetbundle");
            WWW www = new WWW(filePath);
            yield return www;
            AssetBundle bundle = www.assetBundle;
            buffAltas = ((GameObject)bundle.mainAsset).GetComponent<UIAtlas>();
            bundle.Unload(false);
            currentInitProgress++;
        }
    }

    /// <summary>
    /// Startup atlas for prop cards. It shares the counter with the other startup loaders.
    /// </summary>
    IEnumerator initPropAltas()
    {
        if (null == propAltas)
        {
            string filePath = Path.Combine(getPlatformPath("thumbAltas"), "MyPropsCard.assetbundle");
            WWW www = new WWW(filePath);
            yield return www;
            AssetBundle bundle = www.assetBundle;
            propAltas = ((GameObject)bundle.mainAsset).GetComponent<UIAtlas>();
            bundle.Unload(false);
            currentInitProgress++;
        }
    }

    /// <summary>
    /// Shop atlas for props; getShopAtlas returns it for the prop category.
    /// </summary>
    IEnumerator initPropShopAltas()
    {
        if (null == propshopAltas)
        {
            string filePath = Path.Combine(getPlatformPath("thumbAltas"), "propThumbAtlas.assetbundle");
            WWW www = new WWW(filePath);
            yield return www;
            AssetBundle bundle = www.assetBundle;
            propshopAltas = ((GameObject)bundle.mainAsset).GetComponent<UIAtlas>();
            bundle.Unload(false);
            currentInitProgress++;
        }
    }

    /// <summary>
    /// Shop atlas for sounds, chosen by getShopAtlas for the sound category.
    /// </summary>
    IEnumerator initSoundShopAltas()
    {
        if (null == soundshopAltas)
        {
            string filePath = Path.Combine(getPlatformPath("thumbAltas"), "soundThumbAtlas.assetbundle");
            WWW www = new WWW(filePath);
            yield return www;
            AssetBundle bundle = www.assetBundle;
            soundshopAltas = ((GameObject)bundle.mainAsset).GetComponent<UIAtlas>();
            bundle.Unload(false);
            currentInitProgress++;
        }
    }

    /// <summary>
    /// Shop atlas for motions.
    /// </summary>
    IEnumerator initMotionShopAltas()
    {
        if (null == motionshopAltas)
        {
            string filePath = Path.Combine(getPlatformPath("thumbAltas"), "motionThumbAtlas.assetbundle");
            WWW www = new WWW(filePath);
            yield return www;
            AssetBundle bundle = www.assetBundle;
            motionshopAltas = ((GameObject)bundle.mainAsset).GetComponent<UIAtlas>();
            bundle.Unload(false);
            currentInitProgress++;
        }
    }

    /// <summary>
    /// Shop atlas for background dresses. getShopAtlas picks it instead of contentAltas when the
    /// detail category is background.
    /// </summary>
    IEnumerator initBGhopAltas()
    {
        if (null == bgshopAltas)
        {
            string filePath = Path.Combine(getPlatformPath("thumbAltas"), "backgroundThumbAtlas.assetbundle");
            WWW www = new WWW(filePath);
            yield return www;
            AssetBundle bundle = www.assetBundle;
            bgshopAltas = ((GameObject)bundle.mainAsset).GetComponent<UIAtlas>();
            bundle.Unload(false);
            currentInitProgress++;
        }
    }

    /// <summary>
    /// Shop atlas for pets.
    /// </summary>
    IEnumerator initPetShopAltas()
    {
        if (null == petshopAltas)
        {
            string filePath = Path.Combine(getPlatformPath("thumbAltas"), "petThumbAtlas.assetbundle");
            WWW www = new WWW(filePath);
            yield return www;
            AssetBundle bundle = www.assetBundle;
            petshopAltas = ((GameObject)bundle.mainAsset).GetComponent<UIAtlas>();
            bundle.Unload(false);
            currentInitProgress++;
        }
    }

    /// <summary>
    /// Map thumbnail atlas, cleared by clearHallConfig and reloaded on the next hall run.
    /// </summary>
    IEnumerator initMapThumbAltas()
    {
        if (null == mapThumbAltas)
        {
            string filePath = Path.Combine(getPlatformPath("thumbAltas"), "MapThumbAltas.assetbundle");
            WWW www = new WWW(filePath);
            yield return www;
            AssetBundle bundle = www.assetBundle;
            mapThumbAltas = ((GameObject)bundle.mainAsset).GetComponent<UIAtlas>();
            bundle.Unload(false);
            currentInitProgress++;
        }
    }

    /// <summary>
    /// Full map atlas, the last atlas of the hall phase before the pay configs.
    /// </summary>
    IEnumerator initMapAltas()
    {
        if (null == mapAltas)
        {
            string filePath = Path.Combine(getPlatformPath("thumbAltas"), "MapAltas.assetbundle");
            WWW www = new WWW(filePath);
            yield return www;
            AssetBundle bundle = www.assetBundle;
            mapAltas = ((GameObject)bundle.mainAsset).GetComponent<UIAtlas>();
            bundle.Unload(false);
            currentInitProgress++;
        }

    }

    //用于判断该角色是否为游戏新手
    public static bool isNewPlayer()
    {
        // A player counts as new while the stored name is null or empty.
        return string.IsNullOrEmpty(GlobalController.myInfo.Name);
    }

    //判断路障属性是否为好路障
    public static bool isGoodBlock(WayBlockConfigModel model)
    {
        // Exact, case-sensitive comparison, so "Good" is neither good nor bad.
        return model.MWayBlockProperty == "good";
    }

    //判断路障属性是否为不好路障
    public static bool isBadBlock(WayBlockConfigModel model)
    {
        return model.MWayBlockProperty == "bad";
    }

    /// <summary>
    /// Same exact-string rule as the block checks, applied to the buff property.
    /// </summary>
    public static bool isGoodBuff(BuffConfigModel model)
    {
        return model.MProperty == "good";
    }

    public static bool isBadBuff(BuffConfigModel model)
    {
        return model.MProperty == "bad";
    }

    /// <summary>
    /// Teams 1 to 4 each return a fixed eight-character hex string. Any other index, including 0,
    /// returns an empty string.
    /// </summary>
    public static string getTeamColor(int teamIndex)
    {
        switch (teamIndex)
        {
            case 1:
                return "27BFDFFF";

            case 2:
                return "DF4727FF";

            case 3:
                return "5EDF27FF";

            case 4:
                return "A827DFFF";
        }

        return string.Empty;
    }

    /// <summary>
    /// Hall loader whose file name depends on the role: configPath, then the role id, an underscore
    /// and the dress XML name. The role id is read before the null check, so rolePlayerInfo must be
    /// set even when nothing is loaded.
    /// </summary>
    IEnumerator initDressConfigs()
    {
        string roleId = GlobalController.rolePlayerInfo.RoleID;
        if (dressConfigs == null)
        {
            XmlSerializerUtils<DressConfigs> xmlSerializer = new XmlSerializerUtils<DressConfigs>();
            string filePath = getFilePath(Flag.configPath + roleId + "_"+Flag.dressXMLName);
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                byte[] buffer = www.bytes;
                dressConfigs = xmlSerializer.DeSerializeObject<DressConfigs>(buffer);
            }
            else
            {
                dressConfigs = xmlSerializer.Deserialize(filePath);
            }
            currentInitProgress++;
        }
    }

    /// <summary>
    /// Role-specific motion config, built from configPath plus roleId_ plus the motion XML name.
    /// </summary>
    IEnumerator initMotionConfigs()
    {
        string roleId = GlobalController.rolePlayerInfo.RoleID;
        if (motionConfigs == null)
        {
            XmlSerializerUtils<MotionConfigs> xmlSerializer = new XmlSerializerUtils<MotionConfigs>();
            string filePath = getFilePath(Flag.configPath + roleId + "_"+Flag.motionXMLName);
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                byte[] buffer = www.bytes;
                motionConfigs = xmlSerializer.DeSerializeObject<MotionConfigs>(buffer);
            }
            else
            {
                motionConfigs = xmlSerializer.Deserialize(filePath);
            }
            currentInitProgress++;
        }
    }

    /// <summary>
    /// Role-specific sound config. getSoundCategoryById and getEffectValue work on its models.
    /// </summary>
    IEnumerator initSoundConfigs()
    {
        string roleId = GlobalController.rolePlayerInfo.RoleID;
        if (soundConfigs == null)
        {
            XmlSerializerUtils<SoundConfigs> xmlSerializer = new XmlSerializerUtils<SoundConfigs>();
            string filePath = getFilePath(Flag.configPath + roleId + "_"+Flag.soundXMLName);
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                byte[] buffer = www.bytes;
                soundConfigs = xmlSerializer.DeSerializeObject<SoundConfigs>(buffer);
            }
            else
            {
                soundConfigs = xmlSerializer.Deserialize(filePath);
            }
            currentInitProgress++;
        }
    }

    /// <summary>
    /// Role-specific pet config. Like the pay loader, it counts in both branches, because
    /// clearHallConfig leaves petConfigs set and the hall total must still reach 14.
    /// </summary>
    IEnumerator initPetConfigs()
    {
        string roleId = GlobalController.rolePlayerInfo.RoleID;
        if (petConfigs == null)
        {
            XmlSerializerUtils<PetConfigs> xmlSerializer = new XmlSerializerUtils<PetConfigs>();
            string filePath = getFilePath(Flag.configPath + roleId + "_"+Flag.petXMLName);
            if (filePath.Contains("://"))
            {
                WWW www = new WWW(filePath);
                yield return www;
                byte[] buffer = www.bytes;
                petConfigs = xmlSerializer.DeSerializeObject<PetConfigs>(buffer);
            }
            else
            {
                petConfigs = xmlSerializer.Deserialize(filePath);
            }
            currentInitProgress++;
        }
        else
        {
            currentInitProgress++;
        }
    }

    /// <summary>
    /// Uses First, so an unknown map id throws an InvalidOperationException instead of returning
    /// null.
    /// </summary>
    public static string getSceneNameByMapID(int mapID)
    {
        MapConfigModel mcm = mapConfigs.MapConfigModel.Where(item=>item.Id == mapID).First();
        return mcm.Pic_Name;
    }

    /// <summary>
    /// Builds a fresh record with the role id and name from the config, and win and loss counts set
    /// to 0. An id missing from roleConfigs leaves rcm null and throws on the first copy.
    /// </summary>
    public static RolePlayerInfo getRoleBaseInfoByID(string id)
    {
        RoleConfigModel rcm = roleConfigs.RoleConfigModels.Where(item => item.RoleID == id).FirstOrDefault();
        RolePlayerInfo rpi = new RolePlayerInfo();
        rpi.RoleID = rcm.RoleID;
        rpi.Name = rcm.Name;
        rpi.VictoryNum = 0;
        rpi.FailNum = 0;
        return rpi;
    }

    /// <summary>
    /// Copies the configured starting prop cards into a name-to-count map. A repeated name keeps
    /// the later count: entries "dice" 2 and "dice" 5 give dice = 5.
    /// </summary>
    public static PlayerInfo getBasePlayerInfo(string id)
    {
        Dictionary<string, int> dic_allProps = new Dictionary<string, int>();
        for (int i = 0; i < playerConfigs.PropsCards.Length; i++)
        {
            dic_allProps[playerConfigs.PropsCards[i].name] = playerConfigs.PropsCards[i].number;
        }

        PlayerInfo playerInfo = new PlayerInfo();
        playerInfo.Id = id;
        playerInfo.Money = playerConfigs.Money;
        playerInfo.Dic_allProps = dic_allProps;
        return playerInfo;
    }

    //用于获取文件的路径
    public static string getFilePath(string fileName)
    {
        // In the Windows or macOS editor, files come from a folder named happy next to the
        // project's Assets folder. Everywhere else they come from persistentDataPath.
        if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            string filePath = Application.dataPath + "/../happy";
            return Path.Combine(filePath, fileName);
        }
        return Path.Combine(Application.persistentDataPath, fileName);
    }

    //获取音效文件的位置
    public static string getSoundPath()
    {
        string filePath = getFilePath("sounds/");
        if (filePath.Contains("://"))
        {
            return filePath;
        }
        return "file://" + filePath;
    }

    //获取背景文件的位置
    public static string getBackgroundPath()
    {
        // Same scheme rule as getSoundPath, for the background folder.
        string filePath = getFilePath("background/");
        if (filePath.Contains("://"))
        {
            return filePath;
        }
        return "file://" + filePath;
    }

    //获取动作文件的位置
    public static string getMotionPath()
    {
        // Same scheme rule, for the motions folder.
        string filePath = getFilePath("motions/");
        if (filePath.Contains("://"))
        {
            return filePath;
        }
        return "file://" + filePath;
    }

    //获取场景文件的位置
    public static string getScenePath()
    {
        // Same scheme rule, for the scenes folder.
        string filePath = getFilePath("scenes/");
        if (filePath.Contains("://"))
        {
            return filePath;
        }
        return "file://" + filePath;
    }

    public static string getPlatformPath(string forderName)
    {
        string filePath;
        if(Application.platform == RuntimePlatform.WindowsEditor||Application.platform == RuntimePlatform.OSXEditor)
        {
            filePath = "file://" + Application.dataPath + "/../happy";
            return Path.Combine(filePath,forderName);
        }
        filePath = Path.Combine(Application.persistentDataPath, forderName);
        if(filePath.Contains("://"))
        {
            return filePath;
        }
        return "file://" +filePath;
    }

    /// <summary>
    /// Saves account, password and server id, and counts logins. The first call stores 1, and each
    /// later call reads, increments and rewrites the count: 1, 2, 3 and so on.
    /// </summary>
    public static void setPlayerInfo(string account, string password, string serverId)
    {
        PlayerPrefs.SetString(Flag.accountFlag, account);
        PlayerPrefs.SetString(Flag.passwordFlag, password);
        PlayerPrefs.SetString(Flag.serverIdFlag, serverId);
        if (!PlayerPrefs.HasKey(Flag.loginNumFlag))
        {
            PlayerPrefs.SetInt(Flag.loginNumFlag, 1);
        }
        else
        {
            int loginNum = PlayerPrefs.GetInt(Flag.loginNumFlag);
            loginNum++;
            PlayerPrefs.SetInt(Flag.loginNumFlag, loginNum);
        }
    }

    /// <summary>
    /// Overwrites only account and password; the server id and login count stay untouched.
    /// </summary>
    public static void setPlayerInfo(string account, string password)
    {
        PlayerPrefs.SetString(Flag.accountFlag, account);
        PlayerPrefs.SetString(Flag.passwordFlag, password);
    }

    /// <summary>
    /// Weighted length: each char with code 0 to 127 counts 1 and any other char counts 2. For
    /// example, "ab" plus two Chinese characters gives 1+1+2+2 = 6. A null string throws on Length.
    /// </summary>
    public static int getTrueLength(string str)
    {
        int Num = 0;
        int L = str.Length;
        string CN = string.Empty;
        int ESC;
        for (int i = 0; i < L; i++)
        {
            CN = str.Substring(i, 1);
            ESC = System.Convert.ToChar(CN);
            if (ESC < 0 || ESC > 127)
            {
                Num = Num + 2;
            }
            else
            {
                Num = Num + 1;
            }
        }
        return Num;
    }

    //将房间的索引值格式化位3位数
    public static string getFormatRoomIndex(int index)
    {
        // Pads to at least three digits: 7 gives "007" and 42 gives "042". PadLeft never
        // truncates, so 1234 stays "1234".
        string roomIndex = index + string.Empty;
        return roomIndex.PadLeft(3, '0');
    }
    //通过地图Id获取地图图片名称
    public static string getMapPicNameById(int mapId)
    {
        // Uses FirstOrDefault but reads Pic_Name at once, so an unknown id throws a
        // NullReferenceException.
        MapConfigModel mcm = mapConfigs.MapConfigModel.Where(item => item.Id == mapId).FirstOrDefault();
        return mcm.Pic_Name;
    }

    //通过地图Id获取地图信息
    public static MapConfigModel getMapConfigById(int mapId)
    {
        // Returns null for an unknown id; callers must check before use.
        MapConfigModel mcm = mapConfigs.MapConfigModel.Where(item => item.Id == mapId).FirstOrDefault();
        return mcm;
    }

    //按照大厅信息时的格式，拼接信息
    public static string getFormatHallMsg(string senderName, string msg, bool myself)
    {
        // Wraps the sender in an NGUI color tag that [-] closes. When myself is true, the fixed
        // word for "me" replaces the sender name.
        string sendName = myself ? "我" : senderName;
        return string.Format("[FF3300]{0}[-]: {1}", sendName, msg);
    }

    //按照房间信息时的格式，拼接信息
    public static string getFormatRoomMsg(string senderName, string msg, bool myself)
    {
        // Same layout as hall messages but with a different tag color.
        string sendName = myself ? "我" : senderName;
        return string.Format("[FFFF33]{0}[-]: {1}", sendName, msg);
    }

    //按照私聊信息时的格式，拼接信息
    public static string getFormatPrivateMsg(string senderName, string msg, bool myself)
    {
        // Uses the same format string as room messages, so private and room lines look identical.
        string sendName = myself ? "我" : senderName;
        return string.Format("[FFFF33]{0}[-]: {1}", sendName, msg);
    }

    //按照系统消息的格式，拼接信息
    public static string getFormatAnnoucement(string msg)
    {
        // The sender is always the fixed system label, so no name is taken.
        return string.Format("[FFFF33]系统[-]: {0}", msg);
    }

    //获取名称中包含的未看到的消息成分
    public static int getNoLookNum(string name)
    {
        // Splits on ']' with empty pieces dropped and parses the second piece as the count.
        // "abc]5" gives 5, and a name without ']' yields one piece and returns 0. A non-numeric
        // second piece makes int.Parse throw.
        string[] splits = name.Split(new char[] { ']' }, System.StringSplitOptions.RemoveEmptyEntries);
        int lookNum = 0;
        if (splits != null && splits.Length > 1)
        {
            lookNum = int.Parse(splits[1]);
        }
        return lookNum;
    }

    public static string getRoleDressName(string name)
    {
        // The role id and name are joined with '_', while motions use '@' and sounds use '~'.
        // These separators keep the three kinds of names distinct.
        return GlobalController.rolePlayerInfo.RoleID + "_" + name;
    }

    public static string getRoleMotionName(string name)
    {
        return GlobalController.rolePlayerInfo.RoleID + "@" + name;
    }

    public static string getRoleSoundName(string name)
    {
        return GlobalController.rolePlayerInfo.RoleID + "~" + name;
    }

    //获取角色表情
    public static string getFace(string roleId, string myDress)
    {
        // With no dress string, returns the role's default face.
        if (string.IsNullOrEmpty(myDress))
        {
            return getMFace(roleId, GameConfig.default_face);
        }
        // Returns roleId_ plus the first comma-separated dress entry that contains the face
        // category. For role r1 and entry X this gives "r1_X". When the category text appears only
        // inside no single entry, the loop finds nothing and falls back to the same default as the
        // empty case.
        if (myDress.Contains(Flag.faceCategory)) //如果我的衣服信息里面有表情信息
        {
            string[] dresses = myDress.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < dresses.Length; i++)
            {
                if (dresses[i].Contains(Flag.faceCategory))
                {
                    return getMFace(roleId, dresses[i]);
                }
            }
        }
        return roleId + "_" + GameConfig.default_face;
    }

    //获取角色表情
    public static string getMFace(string roleId, string faceId)
    {
        return roleId + "_" + faceId;
    }

    //获取所有皮肤
    public static Dictionary<string, string> getDress(string myDress)
    {
        // An empty dress string returns GameConfig.dic_dreeses itself, not a copy, so a caller
        // that edits the result edits the shared defaults.
        if (string.IsNullOrEmpty(myDress))
        {
            return GameConfig.dic_dreeses;
        }
        //首先显示默认皮肤
        Dictionary<string, string> newDict = new Dictionary<string, string>();
        // Keeps only those defaults whose key text does not occur anywhere in myDress, using a
        // substring test rather than a test per entry.
        foreach (var item in GameConfig.dic_dreeses)
        {
            if (!myDress.Contains(item.Key))
            {
                newDict[item.Key] = item.Value;
            }
        }

        // Keys each non-background entry by its text before the first '_'. Later entries of the
        // same category overwrite earlier ones.
        string[] dresses = myDress.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        Dictionary<string, string> noBackgroundDict = new Dictionary<string, string>();
        for (int i = 0; i < dresses.Length; i++)
        {
            if (dresses[i].Contains(Flag.backgroundCategory))
            {
                continue;
            }
            string category = dresses[i].Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries)[0];
            noBackgroundDict[category] = dresses[i];
        }

        // The remaining defaults go in last. With defaults {hair: hair_0, shirt: shirt_0} and
        // myDress "hair_3", the result is {hair: hair_3, shirt: shirt_0}.
        foreach (var item in newDict)
        {
            noBackgroundDict[item.Key] = item.Value;
        }

        return noBackgroundDict;
    }

    /// <summary>
    /// Returns the first comma-separated entry that contains the background category. An empty
    /// string, or one without that category, returns null.
    /// </summary>
    public static string getCurBg(string curDress, bool isPre = false)
    {
        if (string.IsNullOrEmpty(curDress))
        {
            return null;
        }

        if (!curDress.Contains(Flag.backgroundCategory))
        {
            return null;
        }
        string[] dresses = curDress.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < dresses.Length; i++)
        {
            if (!dresses[i].Contains(Flag.backgroundCategory))
            {
                continue;
            }
            return dresses[i];
        }
        return null;
    }

    public static Dictionary<string, string> getDress(Dictionary<string, string> myDress)
    {
        // Joins the values with a trailing comma, so {a: hair_1, b: shirt_2} becomes
        // "hair_1,shirt_2,". The empty last piece is dropped by the string overload's
        // RemoveEmptyEntries split.
        string myDressStr = string.Empty;

        foreach (var item in myDress)
        {
            myDressStr = myDressStr + item.Value + ",";
        }

        return getDress(myDressStr);
    }

    //获取角色走路动作（若未提供走路动作，则返回默认走路动作）
    public static string getWalkMotion(string walkMotion)
    {
        // A non-empty motion passes through unchanged; null or empty falls back to "walk_0".
        if (!string.IsNullOrEmpty(walkMotion))
        {
            return walkMotion;
        }
        return "walk_0";
    }

    public static string getIdelMotion(string idleMotion)
    {
        // Same fallback rule with "idle_0".
        if (!string.IsNullOrEmpty(idleMotion))
        {
            return idleMotion;
        }
        return "idle_0";
    }

    public static string getMotion(string motion, string motionCategory)
    {
        // Falls back through getDefaultMotion, which returns an empty string for an unknown
        // category.
        if (!string.IsNullOrEmpty(motion))
        {
            return motion;
        }
        return getDefaultMotion(motionCategory);
    }

    public static string getSound(string sound, string soundCategory,string propCate)
    {
        // A null or empty sound falls back to a default chosen by the prop category first and the
        // sound category second.
        if (!string.IsNullOrEmpty(sound))
        {
            return sound;
        }
        return getDefaultSound(soundCategory,propCate);
    }

    //获取默认动作（通过动作类别获取默认动作）
    public static string getDefaultMotion(string motionCategory)
    {
        // Maps each motion category to its _0 default. The road-target prop use shares the
        // other-target default, and any unlisted category gives an empty string.
        switch (motionCategory)
        {
            case Flag.beAttackedMoPreCategory:
                return "beAttacked_0";

            case Flag.beHelpedMoPreCategory:
                return "beHelped_0";

            case Flag.failMoPreCategory:
                return "fail_0";

            case Flag.idelMoPreCategory:
                return "idle_0";

            case Flag.badBlockMoPreCategory:
                return "onBadBlock_0";

            case Flag.goodBlockMoPreCategory:
                return "onGoodBlock_0";

            case Flag.useprop4MyselfMoPreCategory:
                return "usepropmyself_0";

            case Flag.useprop4OtherMoPreCategory:
                return "usepropother_0";

            case Flag.useprop4RoadMoPreCategory:
                return "usepropother_0";

            case Flag.victoryMoPreCategory:
                return "victory_0";

            case Flag.walkMoPreCategory:
                return "walk_0";

            case Flag.stunMoPreCategory:
                return "stun_0";
        }
        return string.Empty;
    }

    //获取默认音效（通过音效类别获取默认音效）
    public static string getDefaultSound(string soundCategory, string propCate)
    {
        // A non-empty prop category wins over the sound category: "fire" gives "fire_0" whatever
        // soundCategory holds.
        if (!string.IsNullOrEmpty(propCate))
        {
            return propCate + "_0";
        }
        switch (soundCategory)
        {
            case Flag.enterSoPreCategory:
                return "entrance_0";

            case Flag.beAttackedSoPreCategory:
                return "beAttacked_0";

            case Flag.beHelpedSoPreCategory:
                return "beHelped_0";

            case Flag.goodBlockSoPreCategory:
                return "onGoodBlock_0";

            case Flag.badBlockSoPreCategory:
                return "onBadBlock_0";

            case Flag.victorySoPreCategory:
                return "victory_0";

            case Flag.failSoPreCategory:
                return "fail_0";

            case Flag.usegoodChooseSoPreCategory:
                return "usegoodchoose_0";

            case Flag.usebadChooseSoPreCategory:
                return "usebadchoose_0";
        }
        return string.Empty;
    }

    //通过动作类别去得到角色的动画状态
    public static RoleAnimatorController.AniState getAniStateByMC(string motionCategory)
    {
        // Unlisted categories, including the stun and road-target prop categories that
        // getDefaultMotion does handle, fall back to the idle state.
        switch (motionCategory)
        {
            case Flag.beAttackedMoPreCategory:
                return RoleAnimatorController.AniState.beAttacked;

            case Flag.beHelpedMoPreCategory:
                return RoleAnimatorController.AniState.beHelped;

            case Flag.failMoPreCategory:
                return RoleAnimatorController.AniState.fail;

            case Flag.idelMoPreCategory:
                return RoleAnimatorController.AniState.idle;

            case Flag.badBlockMoPreCategory:
                return RoleAnimatorController.AniState.onBadBlock;

            case Flag.goodBlockMoPreCategory:
                return RoleAnimatorController.AniState.onGoodBlock;

            case Flag.useprop4MyselfMoPreCategory:
                return RoleAnimatorController.AniState.usepropmyself;

            case Flag.useprop4OtherMoPreCategory:
                return RoleAnimatorController.AniState.usepropother;

            case Flag.victoryMoPreCategory:
                return RoleAnimatorController.AniState.victory;

            case Flag.walkMoPreCategory:
                return RoleAnimatorController.AniState.walk;
        }
        return RoleAnimatorController.AniState.idle;
    }

    public static string getMyDressCategoryById(string dress)
    {
        // Returns the category of the first dress with that id, or null if none matches. It needs
        // dressConfigs from the hall phase.
        return dressConfigs.DressConfigModels.Where(item => item.Id == dress).Select(item => item.Categroy).FirstOrDefault();
    }

    public static string getMotionCategoryById(string dress)
    {
        // Same lookup against the motion configs; the parameter is a motion id despite its name.
        return motionConfigs.MotionConfigModels.Where(item => item.Id == dress).Select(item => item.Categroy).FirstOrDefault();
    }

    public static string getSoundCategoryById(string dress)
    {
        // Same lookup against the sound configs.
        return soundConfigs.SoundConfigModels.Where(item => item.Id == dress).Select(item => item.Categroy).FirstOrDefault();
    }

    public static string getFormatPrice(int price)
    {
        return price + string.Empty;
    }

    /// <summary>
    /// When GameConfig.isAlwaysMer accepts the day count, the label for permanent is returned.
    /// Otherwise the number is followed by the day character, so 30 gives "30天".
    /// </summary>
    public static string getFormatDay(int day)
    {
        if (GameConfig.isAlwaysMer(day))
        {
            return "永久";
        }
        return day + "天";
    }

    public static float getEffectValue(SoundConfigModel scm)
    {
        // Reads the piece after the first '_' in the id as a number: "vol_0.5" gives 0.5 and
        // "vol_x" gives 1.0. An id without a second piece throws on the index.
        string id = scm.Id.Split(new char[] {'_'}, System.StringSplitOptions.RemoveEmptyEntries)[1];
        float value;
        if (float.TryParse(id,out value))
        {
            return value;
        }
       return 1.0f;
    }

    /// <summary>
    /// Treats a model with an empty Id the same as a missing model.
    /// </summary>
    public static bool isNull(MerchaniseConfigModel mcm)
    {
        if (mcm == null)
        {
            return true;
        }
        return string.IsNullOrEmpty(mcm.Id);
    }

    /// <summary>
    /// Compares against the stored player id by string equality.
    /// </summary>
    public static bool isMyself(string playerId)
    {
        return playerId == GlobalController.myInfo.Id;
    }

    public static UIAtlas getShopAtlas(MerchaniseConfigModel mcm)
    {
        // Picks the atlas that holds a merchandise item's thumbnail. Background dresses come from
        // the background shop atlas, other dresses from the role's content atlas, and an unknown
        // category gives null.
        switch (mcm.BigCategroy)
        {
            case Flag.dressBeginToBuy:
                if (mcm.DetailCategroy == Flag.backgroundCategory)
                {
                    return bgshopAltas; 
                }
                return contentAltas;

            case Flag.motionBeginToBuy:
                return motionshopAltas;

            case Flag.soundBeginToBuy:
                return soundshopAltas;

            case Flag.propBeginToBuy:
                return propshopAltas;

            case Flag.petBeginToBuy:
                return petshopAltas;
        }
        return null;
    }

    public static string getThumbName(MerchaniseConfigModel mcm)
    {
        // Mirrors getShopAtlas. Only non-background dresses get the role id prefix, because only
        // contentAltas is built per role.
        switch(mcm.BigCategroy)
        {
            case Flag.dressBeginToBuy:
                if (mcm.DetailCategroy == Flag.backgroundCategory)
                {
                    return mcm.PicName;
                }
                return GlobalController.rolePlayerInfo.RoleID + "_" + mcm.PicName;

            case Flag.motionBeginToBuy:
                return mcm.PicName;

            case Flag.soundBeginToBuy:
                return mcm.PicName;

            case Flag.propBeginToBuy:
                return mcm.PicName;

            case Flag.petBeginToBuy:
                return mcm.PicName;
        }
        return null;
    }

    public static void addCoin(int coin)
    {
        // The new balance comes from GameConfig.getCoin applied to the current money and the
        // delta.
        GlobalController.myInfo.Money = GameConfig.getCoin(GlobalController.myInfo.Money,coin);
    }

    public static string getRoleThumbAltas(string roleId)
    {
        // File name of the role's atlas bundle, which initContentAltas loads.
        return roleId + "ThumbAtlas.assetbundle";
    }

    public static bool isEnoughCoin(int needCoin)
    {
        return GlobalController.myInfo.Money >= needCoin;
    }

    public static bool isEnoughDiamond(int needDiamond)
    {
        return GlobalController.myInfo.Diamond >= needDiamond;
    }

    /// <summary>
    /// The price type is lowercased before comparison, so the Flag constants only match in
    /// lowercase form. The rmb type checks diamonds, the coin type checks money, and any other type
    /// returns false. index picks the price option from Prices.
    /// </summary>
    public static bool isEnoughCoinOrDiamond(MerchaniseConfigModel mcm,int index)
    {
        if (mcm.MPriceType.ToLower() == Flag.rmbPriceType)
        {
            return isEnoughDiamond(mcm.Prices[index]);
        }
        else if (mcm.MPriceType.ToLower() == Flag.coinPriceType)
        {
            return isEnoughCoin(mcm.Prices[index]);
        }
        return false;
    }

    /// <summary>
    /// Same type dispatch as above, but the amount is passed in directly instead of read from
    /// Prices.
    /// </summary>
    public static bool isEnoughCoinOrDiamondM(MerchaniseConfigModel mcm, int money)
    {
        if (mcm.MPriceType.ToLower() == Flag.rmbPriceType)
        {
            return isEnoughDiamond(money);
        }
        else if (mcm.MPriceType.ToLower() == Flag.coinPriceType)
        {
            return isEnoughCoin(money);
        }
        return false;
    }

    /// <summary>
    /// Searches the config that matches the big category. An unknown category returns null. Dress,
    /// motion, sound and pet lookups need the hall phase to have run; prop cards load at startup.
    /// </summary>
    public static MerchaniseConfigModel getMCMbyCatAndId(string roleId, string bigCategory, string category, string merId)
    {
        MerchaniseConfigModel merchaniseConfigModel = null;
        switch (bigCategory)
        {
            case Flag.dressBeginToBuy:
                merchaniseConfigModel = dressConfigs.DressConfigModels.Where(item => item.Id == merId).FirstOrDefault();
                break;

            case Flag.motionBeginToBuy:
                merchaniseConfigModel = motionConfigs.MotionConfigModels.Where(item => item.Id == merId).FirstOrDefault();
                break;

            case Flag.soundBeginToBuy:
                merchaniseConfigModel = soundConfigs.SoundConfigModels.Where(item => item.Id == merId).FirstOrDefault();
                break;

            case Flag.petBeginToBuy:
                merchaniseConfigModel = petConfigs.PetConfigModels.Where(item => item.Id == merId).FirstOrDefault();
                break;

            case Flag.propBeginToBuy:
                merchaniseConfigModel = propCardConfigs.PropCardConfigModels.Where(item => item.Id == merId).FirstOrDefault();
                break;
        }
        return merchaniseConfigModel;
    }

    //添加所购买的内容信息
    public static Content addContent(MerchaniseConfigModel mcm, int index)
    {
        // Finds the role's purchase record for this category. When none exists, it creates one
        // whose All list holds only this id, computes its pay state from an empty state, registers
        // it with ContentManager and returns it.
        Content content = ContentManager.getInstance().getContentByCategory(GlobalController.rolePlayerInfo.RoleID, mcm.BigCategroy, mcm.Categroy);
        if (content == null)
        {
            content = new Content()
            {
                Category = mcm.BigCategroy,
                DetailCategory = mcm.Categroy,
                All = mcm.Id
            };
            content.PayState = GameConfig.getFormatDays(string.Empty, mcm.Id, mcm.Days[index]);
            ContentManager.getInstance().addContent(GlobalController.rolePlayerInfo.RoleID, content);
            return content;
        }
        // Appends the id to the comma list only when its text is not already present. The pay
        // state is recomputed in either case, using the days option chosen by index.
        if (!content.All.Contains(mcm.Id))
        {
            content.All = content.All + "," + mcm.Id;
        }
        content.PayState = GameConfig.getFormatDays(content.PayState, mcm.Id, mcm.Days[index]);
        return content;
    }

    //添加所购买的道具信息
    public static void addProp(string propid, int num)
    {
        // Creates the prop map on first use, then either adds a new entry or sums counts. Adding 2
        // to an existing 3 gives 5.
        if (null == GlobalController.myInfo.Dic_allProps)
        {
            GlobalController.myInfo.Dic_allProps = new Dictionary<string, int>();
        }
        if (!GlobalController.myInfo.Dic_allProps.ContainsKey(propid))
        {
            GlobalController.myInfo.Dic_allProps[propid] = num;
            return;
        }
        int originNum = GlobalController.myInfo.Dic_allProps[propid];
        GlobalController.myInfo.Dic_allProps[propid] = originNum + num;
    }

    public static void lookAt(Transform origin, Transform target)
    {
        // Flattens both the target direction and the facing onto the XZ plane, so height
        // differences do not tilt the turn.
        Vector3 dir = new Vector3(target.position.x - origin.position.x, 0, target.position.z - origin.position.z).normalized;
        Vector3 forward = new Vector3(origin.forward.x, 0, origin.forward.z);
        // Vector3.Angle is unsigned, so the sign of the cross product's y picks the turn
        // direction. With forward (0,0,1) and target direction (1,0,0), the angle is 90 and the
        // cross y is 1, so the object turns +90 to face +x.
        float angle = Vector3.Angle(dir, forward);
        if (angle > 0)
        {
            int sign = Vector3.Cross(origin.forward, dir).y > 0 ? 1 : -1;
            origin.Rotate(origin.up, angle * sign);
        }
    }

    public static void lookDir(Transform origin, Vector3 dir)
    {
        // Same turn as lookAt, but dir is used as given, without flattening; Vector3.Angle does
        // not need it normalized.
        Vector3 forward = new Vector3(origin.forward.x, 0, origin.forward.z);
        float angle = Vector3.Angle(dir, forward);
        if (angle > 0)
        {
            int sign = Vector3.Cross(origin.forward, dir).y > 0 ? 1 : -1;
            origin.Rotate(origin.up, angle * sign);
        }
    }

    public static string getFormatDes(string description)
    {
        // Adds the fixed description label in front of the text.
        return "描述: " + description;
    }

    public static string getFormatMapDes(string description, int maxNum)
    {
        // Appends the size in a gold NGUI color tag that is left unclosed, so the tag runs to the
        // end of the label.
        return "描述: " + description + "   大小:[FFD700]" + maxNum;
    }

    public static string getFormatMapMaxTSNum(int maxNum)
    {
        // Label with the count shown in the same unclosed gold tag.
        return "最多数量:[FFD700]" + maxNum;
    }

    public static string getFormatMapNeedCoin(int coin)
    {
        // Coin cost label in the same unclosed gold tag.
        return "所需刮刮币:[FFD700]" + coin;
    }

    public static string getFormatCategory(string category)
    {
        // Adds the fixed category label in front of the text.
        return "种类: " + category;
    }

    public static string getFormatDesByMode(Room.GameMode gameMode)
    {
        // Each mode gets a two-line bullet text split by \r\n; an unknown mode gives an empty
        // string.
        switch (gameMode)
        {
            case Room.GameMode.survival:
                return "●各自为战\r\n●先到终点者获胜，其余玩家按步数差受惩罚";

            case Room.GameMode.landlord:
                return "●2 VS 1\r\n●先到一队获胜，另一队按步数差受惩罚";

            case Room.GameMode.escape:
                return "●各自为战\r\n●先到终点者获胜，末位玩家按步数差受惩罚";

            case Room.GameMode.team:
                return "●2 VS 2\r\n●先到一队获胜，另一队按步数差受惩罚";
        }
        return string.Empty;
    }

    public static string getFormatPayState(int leftDay, bool always, bool noPurchase)
    {
        // Permanent wins over not purchased, which wins over the remaining-days text. always=true
        // with noPurchase=true still shows permanent.
        if (always)
        {
            return "期限: 永久";
        }
        if (noPurchase)
        {
            return "期限: 未购买";
        }
        return string.Format("期限: 剩余{0}天", leftDay);
    }

    public static string getFormatTarget(string target)
    {
        // Adds the target-type label in front of the name. An unknown target gives an empty name,
        // so only the label remains.
        return "目标类型: " + getTargetName(target);
    }

    public static string getTargetName(string target)
    {
        // Myself, other and road targets each map to a fixed display word; anything else gives an
        // empty string.
        switch (target)
        {
            case Flag.myselfTarget:
                return "自身";

            case Flag.otherTarget:
                return "对方";

            case Flag.roadTarget:
                return "路面";
        }
        return string.Empty;
    }

    public static string getFormatRange(float range)
    {
        // The float is concatenated with default formatting, so 1.5 shows as "1.5".
        return "目标范围: " + range;
    }

    public static string getFormatKeepTime(int keepTime)
    {
        // Keep time shown as a count of rounds.
        return string.Format("持续时间: {0}回合", keepTime);
    }

    public static string getFormatMapDes(MapConfigModel mcm)
    {
        // Map name in gold, then a colon and the description.
        return string.Format("[FFD700]{0}[-]:{1}", mcm.Name, mcm.Description);
    }

    public static string getFormatMapTotalStep(MapConfigModel mcm)
    {
        // Step count wrapped in a closed gold tag.
        return "大小:[FFD700]" + mcm.Step + "[-]步";
    }

    public static string getFormatMapNeedMoney(MapConfigModel mcm)
    {
        // Money needed to unlock the map, in a closed gold tag.
        return string.Format("开启所需刮刮币:[FFD700]{0}[-]", mcm.Money);
    }

    public static string getFormatMapTimeSphere(MapConfigModel mcm)
    {
        // TimeSphere count per road, in a closed gold tag.
        return string.Format("每条道路加倍球个数:[FFD700]{0}[-]", mcm.TimeSphere);
    }

    public static string getFormatSuccessNum(MapConfigModel mcm)
    {
        // SuccessNum shown as the play count, in a closed gold tag.
        return string.Format("游戏次数:[FFD700]{0}[-]", mcm.SuccessNum);
    }

    public static int getRoomPlayerNums(Room roomInfo, bool containsAI)
    {
        // The starting 1 is always overwritten. The count covers seats with a non-empty player id,
        // and without AI it also skips seats flagged IsAI. For example, 3 filled seats with 1 AI
        // give 3 or 2.
        int num = 1;
        if (containsAI)
        {
            num = roomInfo.PlayInfos.Count(p => !string.IsNullOrEmpty(p.PlayerID));
        }
        else
        {
            num = roomInfo.PlayInfos.Count(p => !string.IsNullOrEmpty(p.PlayerID) && !p.IsAI);
        }
        return num;
    }

    public static void setUseContent(string roleId, MerchaniseConfigModel mcm, bool used)
    {
        // Expects a record to exist already for this role and category, as addContent creates; a
        // missing record throws on content.Used. Marking an item as used rebuilds the Used string
        // through GameConfig, and unmarking removes the id from it.
        Content content = ContentManager.getInstance().getContentByCategory(roleId, mcm.BigCategroy, mcm.Categroy);
        string useContent = used ? GameConfig.getFormatAloneContent(content.Used, mcm.Id, true) : GameConfig.removeContent(content.Used, mcm.Id);
        content.Used = useContent;
    }

    public static void setEquipContent(string roleId, MerchaniseConfigModel mcm, bool equip)
    {
        // Same flow as setUseContent but on the Equip string, and the flag passed to
        // getFormatAloneContent is false instead of true.
        Content content = ContentManager.getInstance().getContentByCategory(roleId, mcm.BigCategroy, mcm.Categroy);
        string equipContent = equip ? GameConfig.getFormatAloneContent(content.Equip, mcm.Id,false) : GameConfig.removeContent(content.Equip, mcm.Id);
        content.Equip = equipContent;
    }

    public static WayBlockConfigModel getWayBlockConfig(string wayBlockId)
    {
        // Game-phase lookup that returns null for an unknown id. It needs the game phase to have
        // loaded the data.
        return wayBlockConfigs.WayBlockConfigModels.Where(item => item.Id == wayBlockId).FirstOrDefault();
    }

    public static BuffConfigModel getBuffConfigModel(string buffId)
    {
        // Searches MBuffConfigModels; buffConfigs is null until the game phase loads it.
        return buffConfigs.MBuffConfigModels.Where(item => item.Id == buffId).FirstOrDefault();
    }

    public static RoleConfigModel getRoleConfigModel(string roleId)
    {
        // Returns null for an unknown role, unlike getRoleBaseInfoByID, which throws.
        return roleConfigs.RoleConfigModels.Where(item => item.RoleID == roleId).FirstOrDefault();
    }

    public static ChooseConfigModel getChooseConfigModel(string chooseId)
    {
        // Game-phase lookup of a choice by id.
        return chooseConfigs.ChooseConfigModels.Where(item => item.Id == chooseId).FirstOrDefault();
    }

    public static PropCardConfigModel getPropCardConfigModel(string propId)
    {
        // Prop card lookup that is available from startup onwards.
        return propCardConfigs.PropCardConfigModels.Where(item => item.Id == propId).FirstOrDefault();
    }

    public static PetConfigModel getMyPetConfigModel(string petId)
    {
        // Pet lookup that needs the hall phase.
        return petConfigs.PetConfigModels.Where(item => item.Id == petId).FirstOrDefault();
    }

    public static GameManager getGameManager()
    {
        // Finds the single object with the game manager tag. When no tagged object exists, the
        // lookup returns null and GetComponent throws.
        return GameObject.FindGameObjectWithTag(Tags.gameManagerName).GetComponent<GameManager>();
    }

    public static WayContainer getWayContainer()
    {
        // Same tag lookup rule for the way container.
        return GameObject.FindGameObjectWithTag(Tags.wayContainerName).GetComponent<WayContainer>();
    }

    /// <summary>
    /// Same tag lookup rule for the NGUI root.
    /// </summary>
    public static UIRoot getUIRoot()
    {
        return GameObject.FindGameObjectWithTag(Tags.UIRootName).GetComponent<UIRoot>();
    }

    public static Camera getUICamera()
    {
        // The UI camera is found by tag, not through Camera.main, which WorldToUI uses for the 3D
        // side.
        return GameObject.FindGameObjectWithTag(Tags.uiCameraName).GetComponent<Camera>();
    }

    public static Vector3 WorldToUI(Vector3 point)
    {
        // Projects through the main camera to screen space and back through the UI camera. Setting
        // z to 0 keeps the result on the UI plane.
        Vector3 planPoint = Camera.main.WorldToScreenPoint(point);
        Vector3 uiPoint = Utils.getUICamera().ScreenToWorldPoint(planPoint);
        uiPoint.z = 0;
        return uiPoint;
    }

    public static void asyncToLevel(string levelName)
    {
        // Clears pending network messages and records the target level before the loading scene
        // loads, so the name is already set when that scene starts.
        NetManager.getInstance().clearMsg();
        GlobalController.toLevelName = levelName;
        SceneManager.LoadLevel(Flag.LoadingSceneName);
    }

    public static bool isHallConfigReady()
    {
        // 14 is the number of counted steps in initHallRes.
        return currentInitProgress == 14;
    }

    public static bool isGameConfigReady()
    {
        // 4 is the number of counted steps in initGameRes; initGameConfigs also uses this check to
        // skip reloading.
        return currentInitProgress == 4;
    }

    public static void toAppstoreURL()
    {
        // Opens the store link kept in Flag in the platform's handler.
        Application.OpenURL(Flag.appstoreUrl);
    }
    public static string getRoleOnLHeadPhoto(string roleId)
    {//mrz-tx
        // The online photo name is the role id with the -tx suffix.
        return roleId + "-tx";
    }

    public static string getRoleOffLHeadPhoto(string roleId)
    {//mrz-txanhui
        // The offline variant of the photo name adds a longer suffix than the online one.
        return roleId + "-txanhui";
    }

    public static void removeAProp(string propId)
    {
        // Decrements the count and removes the key when it reaches 0, so the map never keeps a
        // zero count after this call. A prop id that is not in the map throws a
        // KeyNotFoundException.
        int num = GlobalController.myInfo.Dic_allProps[propId] - 1;
        GlobalController.myInfo.Dic_allProps[propId] = num;
        if (num == 0)
            GlobalController.myInfo.Dic_allProps.Remove(propId);
    }

    public static string getWebHttp()
    {
        // 网站地址可由设置 GAME_WEB_HTTP 指定
        string webHttp = System.Environment.GetEnvironmentVariable("GAME_WEB_HTTP");
        // A non-empty GAME_WEB_HTTP environment variable overrides the built-in address on every
        // platform.
        if (!string.IsNullOrEmpty(webHttp))
        {
            return webHttp;
        }
        // Android and iPhone each get their own base path. Every other platform, including the
        // editor, receives the Android one.
        if (Application.platform == RuntimePlatform.Android)
        {
            return "http://203.0.113.10/android/";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "http://203.0.113.10/ios/";
        }
        else
        {
            return "http://203.0.113.10/android/";
        }
    }
}
