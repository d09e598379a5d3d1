/*
 * Holds game-wide state and resource loading for every scene. Awake stores the instance, keeps the
 * object across scene loads, registers the money-update message handler, stops the screen from
 * sleeping and starts in-app purchase setup on iPhone. The static fields hold the player, role,
 * game, room and content lists, and reset clears them. The static helpers load or instantiate
 * prefabs and textures from Resources paths built on the path fields. Money, dress and name
 * changes update myInfo or rolePlayerInfo and raise moneyChangedEvent or nameChangedEvent.
 */
using System.Collections.Generic;



using UnityEngine;
using System.IO;
using ProtoBuf;

public class GlobalController : MonoBehaviour
{
    public static GlobalController instance;

    public static string toLevelName;
    public NetManager netManager;
    /// <summary>
    /// Resource path prefixes that the helpers append an id or name to, so getNumTextureByNum(3)
    /// loads orderCard/3.
    /// </summary>
    public static string orderCardPath = "orderCard/";
    public static string mapCardPath = "Map/";
    public static string rolePath = "role/";
    public static string attackrangePath = "attackrange/";
    public static string shadowPath = "shadow/shadow";
    public static string audioPath = "audios/";
    public static string expressionPath = "expressions/";
    public static string scenePath = "scene/sceneprefab";
    public static string toonShaderPath = "shader/ToonBasicOutline";
    public static string roleNamePath = "roleName/roleNamePanel";
    public static string blockPath = "scene/block";
    /// <summary>
    /// Used alone and also with a buff id appended directly, so buff id 1 loads scene/buff1.
    /// </summary>
    public static string buffPath = "scene/buff";
    public static string notice;
    public static PlayerInfo myInfo;
    public static RolePlayerInfo rolePlayerInfo;
    public static GameInfo gameInfo;
    public static ChannelConfigModel channelConfigModel;
    public static Room curRoom;
    public static string joinSound;

    public static MSGReqInviteFriend msgReqInviteFriend;
    public static List<string> ls_dress;
    public static List<string> ls_motions;
    public static List<string> ls_sounds;

    public static float sendTime;

    private static Shader toonShader;

    public TimeOutManager timeOutManager;
    public MsgboxUtils msgBoxUtils;
    public Utils utils;
    public MyGenerateRole myGenerateRole;
    public MotionUtils motionUtils;
    public SoundUtils soundUtils;

    public event System.EventHandler moneyChangedEvent;
    public event System.EventHandler nameChangedEvent;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);

        // MSGUpdateMoney payloads arrive as a MemoryStream object and are handled by
        // onMSGUpdateMoney.
        netManager.registUnDesMsg(TcpLabCommon.MSGType.MSGUpdateMoney, onMSGUpdateMoney);
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IAPPay.InitIAPManager();
        }
    }

    public void reset()
    {
        // Clears the static session data and the hall config and stops the timer. The instance,
        // its components and any event subscribers are left in place.
        myInfo = null;
        rolePlayerInfo = null;
        gameInfo = null;
        channelConfigModel = null;
        curRoom = null;
        msgReqInviteFriend = null;
        ls_dress = null;
        ls_motions = null;
        ls_sounds = null;
        Utils.clearHallConfig();
        timeOutManager.stopTimer();

    }

    void onMSGUpdateMoney(object obj)
    {
        // The stream is disposed after it is deserialized. The coin and diamond values then go
        // through updateMoney, which ignores negative values.
        using (MemoryStream ms = (MemoryStream)obj)
        {
            MSGUpdateMoney msg = Serializer.Deserialize<MSGUpdateMoney>(ms);
            updateMoney(msg.coin, msg.diamond);
        }
    }

    /// <summary>
    /// 获取编号卡图片
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static Texture2D getNumTextureByNum(int num)
    {
        // Returns null when nothing exists at the path or the asset there is not a Texture2D.
        return Resources.Load(orderCardPath + num) as Texture2D;
    }

    /// <summary>
    /// 获取地图卡图片
    /// </summary>
    /// <param name="picName"></param>
    /// <returns></returns>
    public static Texture2D getMapTextureByName(string picName)
    {
        return Resources.Load(mapCardPath + picName) as Texture2D;
    }

    /// <summary>
    /// 实例化角色
    /// </summary>
    /// <param name="roleId"></param>
    /// <returns></returns>
    public static Role instantiateRole(string roleId)
    {
        // Loads the role prefab and instantiates it; the Role returned is the component on the new
        // copy.
        GameObject go_role = Instantiate(Resources.Load(rolePath + roleId)) as GameObject;
        return go_role.GetComponent<Role>();
    }

    /// <summary>
    /// 获取卡通Shader
    /// </summary>
    /// <returns></returns>
    public static Shader getToonShader()
    {
        if (toonShader == null)
        {
            // Loaded on the first call and cached in the static field. A load that fails leaves it
            // null, so the next call tries again.
            toonShader = Resources.Load(toonShaderPath) as Shader;
        }
        return toonShader;
    }

    /// <summary>
    /// 实例化表情
    /// </summary>
    /// <param name="expressionId"></param>
    /// <returns></returns>
    public static GameObject instantiateExpression(string expressionId)
    {
        // Unlike most helpers, this method and instantiateScene only load the prefab and return it
        // without making a copy, so the caller must instantiate it, as GenScenePrefab does.
        GameObject go_expression = Resources.Load(expressionPath + "exp_" + expressionId) as GameObject;
        return go_expression;
    }

    public static GameObject instantiateScene()
    {
        GameObject go_scene = Resources.Load(scenePath) as GameObject;
        return go_scene;
    }

    public static GameObject instantiateDefRole(string roleId)
    {
        GameObject go_role = Instantiate(Resources.Load(rolePath + roleId)) as GameObject;
        return go_role;
    }

    public static GameObject instantiateBlock()
    {
        GameObject go_block = Instantiate(Resources.Load(blockPath)) as GameObject;
        return go_block;
    }

    public static GameObject instantiateBuff()
    {
        GameObject go_buff = Instantiate(Resources.Load(buffPath)) as GameObject;
        return go_buff;
    }

    public static GameObject instantiateBuff(string buffId)
    {
        GameObject go_buff = Instantiate(Resources.Load(buffPath + buffId)) as GameObject;
        return go_buff;
    }

    public static GameObject instantiateAttackRange()
    {
        // The prefab name is read from Flag.attackrangeName at the moment of the call.
        GameObject go_attackrange = Instantiate(Resources.Load(attackrangePath + Flag.attackrangeName)) as GameObject;
        return go_attackrange;
    }

    public static GameObject instantiateShadow()
    {
        GameObject go_shadow = Instantiate(Resources.Load(shadowPath)) as GameObject;
        return go_shadow;
    }

    public static GameObject instantiateRoleName()
    {
        GameObject go_roleName = Instantiate(Resources.Load(roleNamePath)) as GameObject;
        return go_roleName;
    }


    public void playBG()
    {
        AudioManager.getInstance().playBg();
    }



    public static void operateUseContent(string category, string contentId, bool used)
    {
        switch (category)
        {
            case "装扮":
                if (!used)
                {
                    // The id is removed together with its comma where possible, so "a,b," minus
                    // "a" becomes "b,". Without a comma after it, only an id that ends the list
                    // is cut off, so a longer id holding it stays whole.
                    if (rolePlayerInfo.CurrentDress.Contains(contentId + ","))
                    {
                        rolePlayerInfo.CurrentDress = rolePlayerInfo.CurrentDress.Replace(contentId + ",", string.Empty);
                    }
                    else if (rolePlayerInfo.CurrentDress.EndsWith(contentId))
                    {
                        rolePlayerInfo.CurrentDress = rolePlayerInfo.CurrentDress.Substring(0, rolePlayerInfo.CurrentDress.Length - contentId.Length);
                    }
                }
                else
                {
                    string contentid = contentId.Split('_')[0];
                    // A dress id that contains ^ replaces the whole dress string, and so does any
                    // id when nothing is worn yet.
                    if (contentId.Contains("^"))
                    {
                        rolePlayerInfo.CurrentDress = contentId;
                        return;
                    }
                    if (string.IsNullOrEmpty(rolePlayerInfo.CurrentDress))
                    {
                        rolePlayerInfo.CurrentDress = contentId;
                        return;
                    }
                    string[] dresses = rolePlayerInfo.CurrentDress.Split(',');
                }
                break;
            // The 动作 and 声音 categories, and any category not listed, leave the state unchanged.
            case "动作":
                break;
            case "声音":
                break;
        }
    }

    public void updateMoney(int money, int diamond)
    {
        // A negative value leaves that balance unchanged, so updateMoney(-1, 50) sets only the
        // diamonds to 50. The event is raised in every case, with null EventArgs.
        if (money >= 0)
        {
            myInfo.Money = money;
        }
        if (diamond >= 0)
        {
            myInfo.Diamond = diamond;
        }
        if (moneyChangedEvent != null)
        {
            moneyChangedEvent(this, null);
        }
    }

    void useDress(string contentId, bool used)
    {
        if (!used)
        {
            // Removal first tries the id with its trailing comma. Otherwise it deletes every
            // occurrence of the id anywhere in the string.
            if (rolePlayerInfo.CurrentDress.Contains(contentId + ","))
            {
                rolePlayerInfo.CurrentDress = rolePlayerInfo.CurrentDress.Replace(contentId + ",", string.Empty);
            }
            else if (rolePlayerInfo.CurrentDress.Contains(contentId))
            {
                rolePlayerInfo.CurrentDress = rolePlayerInfo.CurrentDress.Replace(contentId, string.Empty);
            }
        }
        else
        {
            string contentid = contentId.Split('_')[0];
            if (contentId.Contains("^"))
            {
                rolePlayerInfo.CurrentDress = contentId;
                return;
            }
            if (string.IsNullOrEmpty(rolePlayerInfo.CurrentDress))
            {
                rolePlayerInfo.CurrentDress = contentId;
                return;
            }
            string[] dresses = rolePlayerInfo.CurrentDress.Split(',');
            // Matching uses the part of the id before the first underscore. For example, with
            // CurrentDress "hat_1,coat_2" and contentId "hat_3", the prefix "hat" is found in
            // "hat_1", which is replaced to give "hat_3,coat_2".
            string sdresses = contentId.Split('_')[0];

            for (int i = 0; i < dresses.Length; i++)
            {
                if (dresses[i].Contains(sdresses))
                {
                    rolePlayerInfo.CurrentDress = rolePlayerInfo.CurrentDress.Replace(dresses[i], contentId);
                    break;
                }
                string basicstr = dresses[i].Split('_')[0];
                // The reverse check replaces an item whose own prefix appears inside contentId,
                // unless contentId is already worn. Unlike the first check, it does not stop the
                // loop.
                if (contentId.Contains(basicstr) && !rolePlayerInfo.CurrentDress.Contains(contentId))
                {
                    rolePlayerInfo.CurrentDress = rolePlayerInfo.CurrentDress.Replace(dresses[i], contentId);
                }
            }
        }
    }



    public void minusCoin(KeyValuePair<int, int> money)
    {
        // Key is taken from Money and Value from Diamond, so the pair (100, 5) takes 100 coins and
        // 5 diamonds.
        myInfo.Money -= money.Key;
        myInfo.Diamond -= money.Value;
        if (moneyChangedEvent != null)
        {
            moneyChangedEvent(this, null);
        }
    }

    public void changeName(string newName)
    {
        // Writes the new name onto the current role's entry in myInfo.Dic_allRolesInfo and passes
        // the name string as the event sender.
        myInfo.Dic_allRolesInfo[rolePlayerInfo.RoleID].Name = newName;
        if (nameChangedEvent != null)
        {
            nameChangedEvent(newName, null);
        }
    }
}
