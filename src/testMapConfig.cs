/*
 * Builds sample configuration data and writes it to XML files under Unity's StreamingAssets
 * folder, and reads some of those files back, each action started from an on-screen debug button.
 * Start turns every file name into an absolute path and stores it in a field. OnGUI draws a grid
 * of buttons, and each button calls one method that fills a config object with fixed placeholder
 * values and hands it to XmlSerializerUtils<T> together with the matching path. The paths are set
 * only in Start, so every serialize or deserialize call relies on Start having run first. Player
 * configs can also be loaded through a coroutine that handles URL-style paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Attach to a GameObject in a scene; clicking a button writes or reads one config file at once,
/// inside the OnGUI pass.
/// </summary>
public class testMapConfig : MonoBehaviour {

    /// <summary>
    /// Absolute file paths, null until Start assigns them. Sixteen point into the "configs"
    /// subfolder; serverpath, petpath, bonePath, tipPath and skillPath sit directly in the
    /// StreamingAssets root.
    /// </summary>
    string mapfilePath;
    string dressfilePath;
    string motionfilepath;
    string soundfilepath;
    string soundeffectpath;
    string propcardfilepath;
    string otherpropcardfilepath;
    string wayblockfilepath;
    string pricefilepath;
    string rolefilepath;
    string channelFilePath;
    string playerFilePath;
    string bufffilepath;
    string choosespath;
    string facespath;
    string versionpath;
    string serverpath;
    string petpath;
    string bonePath;
    string tipPath;
    string skillPath;


    /// <summary>
    /// Display target for the player-config coroutine. It must be assigned in the inspector, or the
    /// URL branch of desalizePlayerConfigs throws when it appends text.
    /// </summary>
    public UILabel label;

	// Use this for initialization
	void Start () {
        // Path.Combine joins the StreamingAssets root with a relative path. For a root of
        // ".../StreamingAssets" this yields ".../StreamingAssets/configs/map.xml".
        mapfilePath = System.IO.Path.Combine(Application.streamingAssetsPath, "configs/map.xml");
        dressfilePath = System.IO.Path.Combine(Application.streamingAssetsPath, "configs/boy_dress.xml");
        motionfilepath = System.IO.Path.Combine(Application.streamingAssetsPath, "configs/boy_motion.xml");
        soundfilepath = System.IO.Path.Combine(Application.streamingAssetsPath, "configs/boy_sound.xml");
        propcardfilepath = System.IO.Path.Combine(Application.streamingAssetsPath, "configs/propcard.xml");
        otherpropcardfilepath = System.IO.Path.Combine(Application.streamingAssetsPath, "configs/otherpropcard.xml");
        wayblockfilepath = System.IO.Path.Combine(Application.streamingAssetsPath, "configs/wayblock.xml");
        pricefilepath = System.IO.Path.Combine(Application.streamingAssetsPath, "configs/price.xml");
        rolefilepath = System.IO.Path.Combine(Application.streamingAssetsPath, "configs/role.xml");
        channelFilePath = System.IO.Path.Combine(Application.streamingAssetsPath, "configs/channel.xml");
        playerFilePath = System.IO.Path.Combine(Application.streamingAssetsPath, "configs/player.xml");
        soundeffectpath = System.IO.Path.Combine(Application.streamingAssetsPath, "configs/soundEffect.xml");
        bufffilepath = System.IO.Path.Combine(Application.streamingAssetsPath, "configs/buff.xml");
        choosespath = System.IO.Path.Combine(Application.streamingAssetsPath, "configs/chooses.xml");
        facespath = System.IO.Path.Combine(Application.streamingAssetsPath, "configs/faces.xml");
        versionpath = System.IO.Path.Combine(Application.streamingAssetsPath, "configs/version.xml");
        // From here on the files sit at the StreamingAssets root rather than in "configs". The
        // matching loaders must use the same relative paths.
        serverpath = System.IO.Path.Combine(Application.streamingAssetsPath, "server.xml");
        petpath = System.IO.Path.Combine(Application.streamingAssetsPath, "pet.xml");
        bonePath = System.IO.Path.Combine(Application.streamingAssetsPath, "bone.xml");
        tipPath = System.IO.Path.Combine(Application.streamingAssetsPath, "tips.xml");
        skillPath = System.IO.Path.Combine(Application.streamingAssetsPath, "skills.xml");
    }

    /// <summary>
    /// Immediate-mode GUI: OnGUI can run several times per frame, but GUI.Button returns true only
    /// while the click event is being handled. So each handler runs once per click. Buttons sit on
    /// a 100-pixel grid given as Rect(x, y, width, height). Most are 100x100, while the prop-card
    /// deserialize button at (0,200) is 200 wide.
    /// </summary>
    void OnGUI()
    {
        // Each button's handler runs synchronously inside OnGUI, so a slow write stalls the GUI
        // for that frame.
        if (GUI.Button(new Rect(0,0,100,100),"序列化地图"))
        {
            testSeralizeMap();
        }

        if (GUI.Button(new Rect(0,100,100,100),"序列化装扮"))
        {
            testSeralizeDress();
        }

        if (GUI.Button(new Rect(100, 100, 100, 100), "反序列化装扮"))
        {
            
            testDeSeralizeDress();
            
        }


        //序列化化游戏道具卡牌
        if (GUI.Button(new Rect(300, 300, 100, 100), "序列化游戏道具卡牌"))
        {
            testSeralizePropCard();
        }

        //序列化其他道具卡牌
        if (GUI.Button(new Rect(300, 400, 100, 100), "序列化其他道具卡牌"))
        {
            testSeralizeOtherPropCard();
        }

        if (GUI.Button(new Rect(0, 200, 200, 100), "反序列化道具卡牌"))
        {

            // Reads propcard.xml, which is written by the button at (300,300).
            testDeSeralizePropDefault();

        }


        //序列化路障
        if (GUI.Button(new Rect(0, 300, 100, 100), "序列化路障"))
        {
            testSeralizeWayBlock();
        }

        //序列化基础配置
        if (GUI.Button(new Rect(0, 400, 100, 100), "序列化基础配置"))
        {
            testSeralizeRoleDefault();
        }

        // Reads role.xml back; it needs the file written by the button just to its left.
        if (GUI.Button(new Rect(100, 400, 100, 100), "反序列化基础配置"))
        {

            testDeSeralizeRoleDefault();

        }

        //序列化频道配置
        if (GUI.Button(new Rect(0, 500, 100, 100), "序列化频道配置"))
        {
            testSeralizeChannel();
        }

        //序列化玩家配置
        if (GUI.Button(new Rect(0, 600, 100, 100), "序列化玩家配置"))
        {
            testSeralizePlayerInfo();
        }

        // Starts a coroutine rather than calling directly, because the URL branch must yield until
        // a WWW download finishes.
        if (GUI.Button(new Rect(100, 600, 100, 100), "反序列化玩家配置"))
        {
            // Each click starts a new coroutine, so several downloads can overlap and each appends
            // to the label.
            StartCoroutine(desalizePlayerConfigs());
        }





        if (GUI.Button(new Rect(200, 0, 100, 100), "序列化动作配置"))
        {
            testSeralizerMotion();
            
        }

        if (GUI.Button(new Rect(200, 100, 100, 100), "序列化声音配置"))
        {
            testSeralizerSound();
            
        }


        if (GUI.Button(new Rect(200, 200, 100, 100), "序列化声音效果配置"))
        {
            testSeralizerSoundEffect();
        }
        if (GUI.Button(new Rect(200, 300, 100, 100), "反序列化声音配置"))
        {

            testDeSeralizeSound();

        }

        if (GUI.Button(new Rect(200, 400, 100, 100), "反序列化动作配置"))
        {

            testDeSeralizeMotion();

        }

        //序列化buff配置
        if (GUI.Button(new Rect(300, 500, 100, 100), "序列化buff配置"))
        {
            testSeralizeBuff();
        }

        //序列化choose配置
        if (GUI.Button(new Rect(400, 500, 100, 100), "序列化choose配置"))
        {
            testSeralizeChooses();
        }

        //序列化face配置
        if (GUI.Button(new Rect(400, 600, 100, 100), "序列化face配置"))
        {
            testSeralizeFaces();
        }

        //序列化版本配置
        if (GUI.Button(new Rect(500, 600, 100, 100), "序列化版本配置"))
        {
            testSeralizeVersion();
        }

        //序列化服务器配置
        if (GUI.Button(new Rect(600, 600, 100, 100), "序列化服务器配置"))
        {
            testSeralizeServer();
        }

        if (GUI.Button(new Rect(300, 100, 100, 100), "序列化宠物配置"))
        {
            testSeralizerPet();
        }

        if (GUI.Button(new Rect(300, 200, 100, 100), "序列化价格配置"))
        {
            testSeralizePrice();
        }

        if (GUI.Button(new Rect(400, 300, 100, 100), "序列化骨骼"))
        {
            testseralizeBone();
        }

        if (GUI.Button(new Rect(400, 200, 100, 100), "序列化tips"))
        {
            testseralizeTips();
        }

        if (GUI.Button(new Rect(400, 100, 100, 100), "序列化技能"))
        {
            testseralizeSkills();
        }



    }



    /// <summary>
    /// Builds one PlayerConfigs with Money set to 1000 and ten prop cards named "prop0" to "prop9".
    /// Card i gets number i, so counts run 0 to 9. The result is written to player.xml.
    /// </summary>
    void testSeralizePlayerInfo()
    {
        XmlSerializerUtils<PlayerConfigs> xmlSerializer = new XmlSerializerUtils<PlayerConfigs>();
        PlayerConfigs playerConfigs = new PlayerConfigs();
        playerConfigs.Money = 1000;

        int count = 10;
        // The array is sized first and then filled entry by entry; each slot holds null until the
        // loop creates its PropsCard.
        playerConfigs.PropsCards = new PlayerConfigs.PropsCard[count];
        for (int i = 0; i < count; i++)
        {
            playerConfigs.PropsCards[i] = new PlayerConfigs.PropsCard();
            playerConfigs.PropsCards[i].name = "prop" + i;
            playerConfigs.PropsCards[i].number = i;
        }
        xmlSerializer.Serialize(playerConfigs, this.playerFilePath);

    }


    IEnumerator desalizePlayerConfigs()
    {
        XmlSerializerUtils<PlayerConfigs> xmlSerializer = new XmlSerializerUtils<PlayerConfigs>();
        // The path comes from Utils.getFilePath with a Flag key, not from the playerFilePath field
        // set in Start.
        string path = Utils.getFilePath(Flag.playerFilePath);
        PlayerConfigs playerConfigs;

        // A URL-style path holds a scheme separator, as on platforms where StreamingAssets sits
        // inside a packed archive.
        if (path.Contains("://"))
        {
            WWW www = new WWW(path);
            yield return www;

            byte[] resultFile = www.bytes;
            // Bytes are parsed with DeSerializeObject<T>, since there is no file path to hand to
            // Deserialize on this branch.
            playerConfigs = xmlSerializer.DeSerializeObject<PlayerConfigs>(resultFile);

            // Names are appended with no separator: ten cards show as "prop0prop1...prop9". The
            // label keeps any earlier text.
            for (int i = 0; i < playerConfigs.PropsCards.Length; i++)
            {
                label.text += playerConfigs.PropsCards[i].name;
            }
        }
        else
        {
            // The file branch parses the data but writes nothing to the label.
            playerConfigs = xmlSerializer.Deserialize(path);
        }
    }





    /// <summary>
    /// Writes ten channels. Each holds a MaxPlayerNums of 100 and a name and index tagged with its
    /// position.
    /// </summary>
    void testSeralizeChannel()
    {
        XmlSerializerUtils<ChannelConfigs> xmlSerializer = new XmlSerializerUtils<ChannelConfigs>();
        int count = 10;
        ChannelConfigs channel = new ChannelConfigs();
        channel.ChannelConfigModel = new ChannelConfigModel[count];
        for (int i = 0; i < count; i++)
        {
            channel.ChannelConfigModel[i] = new ChannelConfigModel();
            // Evaluated left to right, so 1 + i is added as integers before the string
            // concatenation. Thus i = 0 gives "1" and i = 9 gives "10", not "10" and "19".
            channel.ChannelConfigModel[i].Id = 1 + i + "";
            channel.ChannelConfigModel[i].Name = "Name" + i;
            channel.ChannelConfigModel[i].Index = "index" + i;
            channel.ChannelConfigModel[i].MaxPlayerNums = 100;
        }
        xmlSerializer.Serialize(channel, this.channelFilePath);
    }

    /// <summary>
    /// Writes ten maps with Ids 1 to 10 and Step values 60 to 69. Money and TimeSphere are both 0.
    /// </summary>
    void testSeralizeMap()
    {
        XmlSerializerUtils<MapConfigs> xmlSerializer = new XmlSerializerUtils<MapConfigs>();
        int count = 10;
        MapConfigs map = new MapConfigs();
        map.MapConfigModel = new MapConfigModel[count];
        for (int i = 0; i < count; i++)
        {
            map.MapConfigModel[i] = new MapConfigModel();
            map.MapConfigModel[i].Id = 1+i;
            map.MapConfigModel[i].Name = "Name"+i;
            map.MapConfigModel[i].Description = "Description"+i;
            map.MapConfigModel[i].Size = "50x50"+i;
            map.MapConfigModel[i].Money = 0;
            map.MapConfigModel[i].Step = 60 + i;
            map.MapConfigModel[i].Pic_thumb_Name = "map_forest_1";
            map.MapConfigModel[i].Pic_thumb_Name = "map_forest_thumb_1";
            map.MapConfigModel[i].TimeSphere = 0;
        }
        xmlSerializer.Serialize(map, this.mapfilePath);
    }


    /// <summary>
    /// Writes ten face entries that share a 3x3 layout, 9 total frames, 4 frames per second and a
    /// wait time of 3. Only Id differs.
    /// </summary>
    void testSeralizeFaces()
    {
        XmlSerializerUtils<FaceConfigs> xmlSerializer = new XmlSerializerUtils<FaceConfigs>();
        int count = 10;
        FaceConfigs faces = new FaceConfigs();
        faces.FaceConfigModels = new FaceConfigModel[count];
        for (int i = 0; i < count; i++)
        {
            faces.FaceConfigModels[i] = new FaceConfigModel();
            faces.FaceConfigModels[i].Id = "id" + i;
            faces.FaceConfigModels[i].ColoumSize = 3;
            faces.FaceConfigModels[i].RowSize = 3;
            faces.FaceConfigModels[i].FramesPerSecond = 4;
            faces.FaceConfigModels[i].TotalFrames = 9;
            faces.FaceConfigModels[i].TotalWaitTime = 3;
        }
        xmlSerializer.Serialize(faces, this.facespath);
    }



    /// <summary>
    /// Writes three version entries with CurVersion 0, 1 and 2. Each one lists the same three asset
    /// bundle names.
    /// </summary>
    void testSeralizeVersion()
    {
        XmlSerializerUtils<VersionConfigs> xmlSerializer = new XmlSerializerUtils<VersionConfigs>();
        int count = 3;
        VersionConfigs versionConfigs = new VersionConfigs();
        versionConfigs.VersionConfigModel = new VersionConfigModel[count];
        for (int i = 0; i < count; i++)
        {
            versionConfigs.VersionConfigModel[i] = new VersionConfigModel();
            versionConfigs.VersionConfigModel[i].CurVersion = i;
            // Every entry gets its own new array, so the three entries share no array instance.
            versionConfigs.VersionConfigModel[i].Files = new string[3] { "test1.assetbundle","test2.assetbundle","test3.assetbundle"};
        }
        xmlSerializer.Serialize(versionConfigs, this.versionpath);
    }


    /// <summary>
    /// Writes three server entries that carry identical values, Name included, to server.xml in the
    /// StreamingAssets root.
    /// </summary>
    void testSeralizeServer()
    {
        XmlSerializerUtils<ServerConfigs> xmlSerializer = new XmlSerializerUtils<ServerConfigs>();
        int count = 3;
        ServerConfigs serverConfigs = new ServerConfigs();
        serverConfigs.ServerConfigModel = new ServerConfigModel[count];
        for (int i = 0; i < count; i++)
        {
            serverConfigs.ServerConfigModel[i] = new ServerConfigModel();
            serverConfigs.ServerConfigModel[i].Name = "1";
            serverConfigs.ServerConfigModel[i].RemoteTcpServerIp = "192.168.1.111";
            serverConfigs.ServerConfigModel[i].RemoteUdpServerIp = "192.168.1.111";
            serverConfigs.ServerConfigModel[i].RemoteServerPort = 6000;
            serverConfigs.ServerConfigModel[i].UdpRemotePort = 8000;
        }
        xmlSerializer.Serialize(serverConfigs, this.serverpath);
    }




    /// <summary>
    /// Writes ten choose entries, where Id and Name both take "id" plus the index. Target is 1 for
    /// all of them.
    /// </summary>
    void testSeralizeChooses()
    {
        XmlSerializerUtils<ChooseConfigs> xmlSerializer = new XmlSerializerUtils<ChooseConfigs>();
        int count = 10;
        ChooseConfigs chooses = new ChooseConfigs();
        chooses.ChooseConfigModels = new ChooseConfigModel[count];
        for (int i = 0; i < count; i++)
        {
            chooses.ChooseConfigModels[i] = new ChooseConfigModel();
            chooses.ChooseConfigModels[i].Id = "id" + i;
            chooses.ChooseConfigModels[i].Name = "id" + i;
            chooses.ChooseConfigModels[i].MProperty = "good";
            chooses.ChooseConfigModels[i].Description = "des";
            chooses.ChooseConfigModels[i].Target = 1;
        }
        xmlSerializer.Serialize(chooses, this.choosespath);
    }



    /// <summary>
    /// Writes ten buff entries; Id, Name and PicName all equal "id" plus the index. Category,
    /// Index, Strength and KeepTime are the same in every entry.
    /// </summary>
    void testSeralizeBuff()
    {
        XmlSerializerUtils<BuffConfigs> xmlSerializer = new XmlSerializerUtils<BuffConfigs>();
        int count = 10;
        BuffConfigs buff = new BuffConfigs();
        buff.MBuffConfigModels = new BuffConfigModel[count];
        for (int i = 0; i < count; i++)
        {
            buff.MBuffConfigModels[i] = new BuffConfigModel();
            buff.MBuffConfigModels[i].Id = "id" + i;
            buff.MBuffConfigModels[i].Name = "id" + i;
            buff.MBuffConfigModels[i].Category = "normal";
            buff.MBuffConfigModels[i].Index = 1;
            buff.MBuffConfigModels[i].MProperty = "good";
            buff.MBuffConfigModels[i].PicName = "id" + i;
            buff.MBuffConfigModels[i].Strength = 1;
            buff.MBuffConfigModels[i].Description = "des";
            buff.MBuffConfigModels[i].KeepTime = 1;
        }
        xmlSerializer.Serialize(buff, this.bufffilepath);
    }

    /// <summary>
    /// Writes ten dress entries. Each has four-element Prices and Days arrays and the "RMB" price
    /// type. The array values are the same for all ten entries.
    /// </summary>
    void testSeralizeDress()
    {
        XmlSerializerUtils<DressConfigs> xmlSerializer = new XmlSerializerUtils<DressConfigs>();
        int count = 10;
        DressConfigs dress = new DressConfigs();
        dress.DressConfigModels = new DressConfigModel[count];
        for (int i = 0; i < count; i++)
        {
            dress.DressConfigModels[i] = new DressConfigModel();
            dress.DressConfigModels[i].Id = "id" + i;
            dress.DressConfigModels[i].Role = "girl";
            dress.DressConfigModels[i].Name = "Name"+i;
            dress.DressConfigModels[i].Categroy = "Categroy";
            dress.DressConfigModels[i].DetailCategroy ="DetailCategroy";
            dress.DressConfigModels[i].Description = "Description";
            dress.DressConfigModels[i].PicName = "ScatchCoin";
            // Prices and Days are both built with four elements here.
            dress.DressConfigModels[i].Prices = new int[4]{3,5,15,30};
            dress.DressConfigModels[i].Days = new int[4]{3,7,30,10000};
            dress.DressConfigModels[i].MPriceType = "RMB";
        }
        xmlSerializer.Serialize(dress, dressfilePath);
    }

    /// <summary>
    /// Same shape as the dress writer, but with DetailCategroy "top", written to boy_motion.xml.
    /// </summary>
    void testSeralizerMotion()
    {
        XmlSerializerUtils<MotionConfigs> xmlSerializer = new XmlSerializerUtils<MotionConfigs>();
        int count = 10;
        MotionConfigs motion = new MotionConfigs();
        motion.MotionConfigModels = new MotionConfigModel[count];
        for (int i = 0; i < count; i++)
        {
            motion.MotionConfigModels[i] = new MotionConfigModel();
            motion.MotionConfigModels[i].Id = "id" + i;
            motion.MotionConfigModels[i].Role = "girl";
            motion.MotionConfigModels[i].Name = "Name" + i;
            motion.MotionConfigModels[i].Categroy = "Categroy";
            motion.MotionConfigModels[i].DetailCategroy = "top";
            motion.MotionConfigModels[i].Description = "Description";
            motion.MotionConfigModels[i].PicName = "ScatchCoin";
            motion.MotionConfigModels[i].Prices = new int[4] { 3, 5, 15, 30 };
            motion.MotionConfigModels[i].Days = new int[4] { 3, 7, 30, 10000 };
            motion.MotionConfigModels[i].MPriceType = "RMB";
        }
        xmlSerializer.Serialize(motion, this.motionfilepath);
    }


    /// <summary>
    /// Same shape as the dress writer, plus a ShelvesTime field, written to boy_sound.xml.
    /// </summary>
    void testSeralizerSound()
    {
        XmlSerializerUtils<SoundConfigs> xmlSerializer = new XmlSerializerUtils<SoundConfigs>();
        int count = 10;
        SoundConfigs sound = new SoundConfigs();
        sound.SoundConfigModels = new SoundConfigModel[count];
        for (int i = 0; i < count; i++)
        {
            sound.SoundConfigModels[i] = new SoundConfigModel();
            sound.SoundConfigModels[i].Id = "id" + i;
            sound.SoundConfigModels[i].Role = "girl";
            sound.SoundConfigModels[i].Name = "Name" + i;
            sound.SoundConfigModels[i].Categroy = "Categroy";
            sound.SoundConfigModels[i].DetailCategroy = "walk";
            sound.SoundConfigModels[i].Description = "Description";
            sound.SoundConfigModels[i].PicName = "ScatchCoin";
            sound.SoundConfigModels[i].Prices = new int[4] { 3, 5, 15, 30 };
            sound.SoundConfigModels[i].Days = new int[4] { 3, 7, 30, 10000 };
            sound.SoundConfigModels[i].MPriceType = "RMB";
            // ShelvesTime is the current local date as a short date string. Its format follows the
            // thread's current culture, so output differs between machines.
            sound.SoundConfigModels[i].ShelvesTime = DateTime.Now.ToShortDateString();
        }
        xmlSerializer.Serialize(sound, soundfilepath);
    }


    /// <summary>
    /// Writes only two pet entries. Each adds three position offsets of (1,1,1) through MyVector3
    /// and two scales of 1.0.
    /// </summary>
    void testSeralizerPet()
    {
        XmlSerializerUtils<PetConfigs> xmlSerializer = new XmlSerializerUtils<PetConfigs>();
        int count = 2;
        PetConfigs pet = new PetConfigs();
        pet.PetConfigModels = new PetConfigModel[count];
        for (int i = 0; i < count; i++)
        {
            pet.PetConfigModels[i] = new PetConfigModel();
            pet.PetConfigModels[i].Id = "id" + i;
            pet.PetConfigModels[i].Role = "girl";
            pet.PetConfigModels[i].Name = "Name" + i;
            pet.PetConfigModels[i].Categroy = "Categroy";
            pet.PetConfigModels[i].DetailCategroy = "walk";
            pet.PetConfigModels[i].Description = "Description";
            pet.PetConfigModels[i].PicName = "ScatchCoin";
            pet.PetConfigModels[i].Prices = new int[4] { 3, 5, 15, 30 };
            pet.PetConfigModels[i].Days = new int[4] { 3, 7, 30, 10000 };
            pet.PetConfigModels[i].MPriceType = "RMB";
            // Each offset is a new MyVector3 from an object initializer, so no two fields share an
            // instance.
            pet.PetConfigModels[i].ShopOffset = new MyVector3() { X = 1f, Y = 1f, Z = 1f };
            pet.PetConfigModels[i].RoomOffset = new MyVector3() { X = 1f, Y = 1f, Z = 1f };
            pet.PetConfigModels[i].GameOffset = new MyVector3() { X = 1f, Y = 1f, Z = 1f };
            pet.PetConfigModels[i].ShopScale = 1.0f;
            pet.PetConfigModels[i].RoomScale = 1.0f;
        }
        xmlSerializer.Serialize(pet, petpath);
    }



    /// <summary>
    /// Writes ten bone entries with ElementId "ss0" to "ss9". All of them hold the same
    /// slash-separated bone hierarchy path.
    /// </summary>
    void testseralizeBone()
    {
        XmlSerializerUtils<BoneConfigs> xmlSerializer = new XmlSerializerUtils<BoneConfigs>();
        int count = 10;
        BoneConfigs bone = new BoneConfigs();
        bone.BoneConfigModels = new BoneConfigModel[count];
        for (int i = 0; i < count; i++)
        {
            bone.BoneConfigModels[i] = new BoneConfigModel();
            bone.BoneConfigModels[i].ElementId = "ss" + i;
            bone.BoneConfigModels[i].BoneName = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1";
        }
        xmlSerializer.Serialize(bone, bonePath);
    }


    /// <summary>
    /// Writes ten tip entries that share identical text to tips.xml in the root folder.
    /// </summary>
    void testseralizeTips()
    {
        XmlSerializerUtils<TipConfigs> xmlSerializer = new XmlSerializerUtils<TipConfigs>();
        int count = 10;
        TipConfigs tips = new TipConfigs();
        tips.TipConfigModels = new TipConfigModel[count];
        for (int i = 0; i < count; i++)
        {
            tips.TipConfigModels[i] = new TipConfigModel();
            tips.TipConfigModels[i].Tip = "1111111";
        }
        xmlSerializer.Serialize(tips, tipPath);
    }


    /// <summary>
    /// Writes four skill entries in which Id and all four effect fields hold the same string.
    /// </summary>
    void testseralizeSkills()
    {
        XmlSerializerUtils<SkillConfigs> xmlSerializer = new XmlSerializerUtils<SkillConfigs>();
        int count = 4;
        SkillConfigs skills = new SkillConfigs();
        skills.SkillConfigModels = new SkillConfigModel[count];
        for (int i = 0; i < count; i++)
        {
            skills.SkillConfigModels[i] = new SkillConfigModel();
            skills.SkillConfigModels[i].Id = "girl";
            skills.SkillConfigModels[i].MyselfFx = "girl";
            skills.SkillConfigModels[i].TrailFx = "girl";
            skills.SkillConfigModels[i].BehurtFx = "girl";
            skills.SkillConfigModels[i].RoadFx = "girl";
        }
        xmlSerializer.Serialize(skills, skillPath);
    }


    /// <summary>
    /// Writes ten sound-effect entries. Unlike the sound writer, these carry one integer Price of
    /// 100 instead of Prices and Days arrays.
    /// </summary>
    void testSeralizerSoundEffect()
    {
        XmlSerializerUtils<SoundEffectConfigs> xmlSerializer = new XmlSerializerUtils<SoundEffectConfigs>();
        int count = 10;
        SoundEffectConfigs sound = new SoundEffectConfigs();
        sound.SoundEffectConfigModels = new SoundEffectConfigModel[count];
        for (int i = 0; i < count; i++)
        {
            sound.SoundEffectConfigModels[i] = new SoundEffectConfigModel();
            sound.SoundEffectConfigModels[i].Id = "id" + i;
            sound.SoundEffectConfigModels[i].Role = "girl";
            sound.SoundEffectConfigModels[i].Name = "Name" + i;
            sound.SoundEffectConfigModels[i].Description = "Description";
            sound.SoundEffectConfigModels[i].PicName = "ScatchCoin";
            sound.SoundEffectConfigModels[i].Price = 100;
            sound.SoundEffectConfigModels[i].MPriceType = "RMB";
        }
        xmlSerializer.Serialize(sound, soundeffectpath);
    }



    /// <summary>
    /// Reads boy_dress.xml back into a DressConfigs object.
    /// </summary>
    void testDeSeralizeDress()
    {
        XmlSerializerUtils<DressConfigs> xmlSerializer = new XmlSerializerUtils<DressConfigs>();
        DressConfigs dress;
        dress = xmlSerializer.Deserialize(dressfilePath);

        // foreach over the model array throws if it came back null.
        foreach (DressConfigModel item in dress.DressConfigModels)
        {
        }
    }


    /// <summary>
    /// Reads boy_sound.xml back into a SoundConfigs object and walks its entries.
    /// </summary>
    void testDeSeralizeSound()
    {
        XmlSerializerUtils<SoundConfigs> xmlSerializer = new XmlSerializerUtils<SoundConfigs>();
        SoundConfigs sound;
        sound = xmlSerializer.Deserialize(soundfilepath);

        foreach (SoundConfigModel item in sound.SoundConfigModels)
        {
        }
    }

    /// <summary>
    /// Reads boy_motion.xml back into a MotionConfigs object and walks its entries.
    /// </summary>
    void testDeSeralizeMotion()
    {
        XmlSerializerUtils<MotionConfigs> xmlSerializer = new XmlSerializerUtils<MotionConfigs>();
        MotionConfigs motion;
        motion = xmlSerializer.Deserialize(motionfilepath);

        foreach (MotionConfigModel item in motion.MotionConfigModels)
        {
        }
    }



    /// <summary>
    /// Writes ten game prop cards with a Range of 10, one-element price and day arrays, and a
    /// "coin" price type. Name, PicName, BuffId and Description are numbered 0 to 9.
    /// </summary>
    void testSeralizePropCard()
    {
        XmlSerializerUtils<PropCardConfigs> xmlSerializer = new XmlSerializerUtils<PropCardConfigs>();
        int count = 10;
        PropCardConfigs propCard = new PropCardConfigs();
        propCard.PropCardConfigModels = new PropCardConfigModel[count];
        for (int i = 0; i < count; i++)
        {
            propCard.PropCardConfigModels[i] = new PropCardConfigModel();
            propCard.PropCardConfigModels[i].Id = "propcard"+i;
            propCard.PropCardConfigModels[i].Categroy = "道具卡牌"; 
            propCard.PropCardConfigModels[i].Range = 10;
            propCard.PropCardConfigModels[i].BuffId = "BuffPicName" + i;
            propCard.PropCardConfigModels[i].Description = "Description"+i;
            propCard.PropCardConfigModels[i].MPropCardProperty = "Good";
            // This second assignment to Id replaces the numbered one set above, so every card is
            // written with this value.
            propCard.PropCardConfigModels[i].Id = "conmanCard";
            propCard.PropCardConfigModels[i].MTargetType = "Myself";
            propCard.PropCardConfigModels[i].Name = "Name"+i;
            propCard.PropCardConfigModels[i].PicName = "PicName"+i;
            // One-element arrays: each card has a single price of 100 and a single day value.
            propCard.PropCardConfigModels[i].Prices = new int[1] { 100 };
            propCard.PropCardConfigModels[i].Days = new int[1] { 10000};
            propCard.PropCardConfigModels[i].MPriceType = "coin";
        }
        xmlSerializer.Serialize(propCard, propcardfilepath);
    }



    /// <summary>
    /// Writes ten other prop cards with numbered Ids, PicNames and Descriptions. All of them share
    /// the name "Name", and each has a single 100 price in coin.
    /// </summary>
    void testSeralizeOtherPropCard()
    {
        XmlSerializerUtils<OtherPropCardConfigs> xmlSerializer = new XmlSerializerUtils<OtherPropCardConfigs>();
        int count = 10;
        OtherPropCardConfigs otherPropCard = new OtherPropCardConfigs();
        otherPropCard.OtherPropCardConfigModels = new OtherPropCardConfigModel[count];
        for (int i = 0; i < count; i++)
        {
            otherPropCard.OtherPropCardConfigModels[i] = new OtherPropCardConfigModel();
            otherPropCard.OtherPropCardConfigModels[i].Id = "propcard" + i;
            otherPropCard.OtherPropCardConfigModels[i].Categroy = "propcard";
            otherPropCard.OtherPropCardConfigModels[i].Description = "Description" + i;
            otherPropCard.OtherPropCardConfigModels[i].Name = "Name";
            otherPropCard.OtherPropCardConfigModels[i].PicName = "PicName" + i;
            otherPropCard.OtherPropCardConfigModels[i].Prices = new int[1] { 100 };
            otherPropCard.OtherPropCardConfigModels[i].Days = new int[1] { 10000 };
            otherPropCard.OtherPropCardConfigModels[i].MPriceType = "coin";
        }
        xmlSerializer.Serialize(otherPropCard, otherpropcardfilepath);
    }

    /// <summary>
    /// Reads propcard.xml into a PropCardConfigs object.
    /// </summary>
    void testDeSeralizePropDefault()
    {
        XmlSerializerUtils<PropCardConfigs> xmlSerializer = new XmlSerializerUtils<PropCardConfigs>();
        PropCardConfigs propCard;
        propCard = xmlSerializer.Deserialize(propcardfilepath);
    }



    /// <summary>
    /// Writes ten way-block entries that share one Id and property. Only Description carries the
    /// index.
    /// </summary>
    void testSeralizeWayBlock()
    {
        XmlSerializerUtils<WayBlockConfigs> xmlSerializer = new XmlSerializerUtils<WayBlockConfigs>();
        int count = 10;
        WayBlockConfigs wayBlock = new WayBlockConfigs();
        wayBlock.WayBlockConfigModels = new WayBlockConfigModel[count];
        for (int i = 0; i < count; i++)
        {
            wayBlock.WayBlockConfigModels[i] = new WayBlockConfigModel();
            wayBlock.WayBlockConfigModels[i].Id = "luckyClover";
            wayBlock.WayBlockConfigModels[i].Description = "Description" + i;
            wayBlock.WayBlockConfigModels[i].MWayBlockProperty = "Good";
        }
        xmlSerializer.Serialize(wayBlock, wayblockfilepath);
    }


    /// <summary>
    /// Writes five price entries. Index runs 1 to 5, as i + 1, and every entry has a Price of 6.0
    /// and Id "id".
    /// </summary>
    void testSeralizePrice()
    {
        XmlSerializerUtils<PayConfigs> xmlSerializer = new XmlSerializerUtils<PayConfigs>();
        int length = 5;
        // The object initializer creates the array together with the container; the loop below
        // fills its null slots.
        PayConfigs pay = new PayConfigs
        {
            PayConfigModels = new PayConfigModel[length],
        };

        for (var i = 0; i < length; i++)
        {
            pay.PayConfigModels[i] = new PayConfigModel();
            pay.PayConfigModels[i].Id = "id";
            pay.PayConfigModels[i].Index = (i + 1);
            pay.PayConfigModels[i].Price = 6.0f;
        }
        xmlSerializer.Serialize(pay, pricefilepath);
    }

    /// <summary>
    /// Writes six role entries that share the same comma-separated default dress, motion and sound
    /// lists. A RoleID is then set for each by position.
    /// </summary>
    void testSeralizeRoleDefault()
    {

        XmlSerializerUtils<RoleConfigs> xmlSerializer = new XmlSerializerUtils<RoleConfigs>();

        // length must be at least 6, because indexes 0 to 5 are assigned after the loop and a
        // smaller array would throw IndexOutOfRangeException.
        int length = 6;

        RoleConfigs roleConfigs = new RoleConfigs
            {
                RoleConfigModels = new RoleConfigModel[length]
            };



        for (var i = 0; i < length; i++)
        {
            roleConfigs.RoleConfigModels[i] = new RoleConfigModel();
            // Name is set to an empty string rather than left null.
            roleConfigs.RoleConfigModels[i].Name = string.Empty;
            roleConfigs.RoleConfigModels[i].DefaultDress = "hair_0,face_0,top_0,pants_0,socks_0,shoes_0";
            roleConfigs.RoleConfigModels[i].DefaultMotion = "idle_0,walk_0,useProp_0,beAttacked_0,beHelped_0,onGoodBlock_0,onBadBlock_0,victory_0,fail_0";
            roleConfigs.RoleConfigModels[i].DefaultSound = "walk_0,beAttacked_0,beHelped_0,onGoodBlock_0,onBadBlock_0,victory_0,fail_0,snail_0,turnRound_0,blackguardly_0,sleep_0,bomb_0,slient_0,tollstation_0,conman_0,changeBad_0,safeCard_0";
        }

        // RoleIDs are set after the loop, so the shared defaults above apply to every role
        // whatever its ID.
        roleConfigs.RoleConfigModels[0].RoleID = "girl";
        roleConfigs.RoleConfigModels[1].RoleID = "boy";
        roleConfigs.RoleConfigModels[2].RoleID = "youngwoman";
        roleConfigs.RoleConfigModels[3].RoleID = "youngman";
        roleConfigs.RoleConfigModels[4].RoleID = "middlewoman";
        roleConfigs.RoleConfigModels[5].RoleID = "middleman";
        xmlSerializer.Serialize(roleConfigs, rolefilepath);
    }


    /// <summary>
    /// Reads role.xml back into a RoleConfigs object, using the same path the writer above uses.
    /// </summary>
    void testDeSeralizeRoleDefault()
    {
        XmlSerializerUtils<RoleConfigs> xmlSerializer = new XmlSerializerUtils<RoleConfigs>();
        RoleConfigs roleConfigs;
        roleConfigs = xmlSerializer.Deserialize(rolefilepath);
    }

}
