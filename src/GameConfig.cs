/*
 * Static helpers for game modes, room states, outfit strings, shop prices, timed purchases, buffs
 * and rewards. Outfits are comma-separated id strings. A category is the part of an id before the
 * first '_'. useDress, getFormatAloneContent and removeContent rewrite that string together. Timed
 * purchases are stored as "id@time~days" entries in a comma list, which getFormatDays writes and
 * getLeftDayByPayState and getLeftDayMerByPayState read back. The class holds no instance state;
 * its two static fields are shared by all callers.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GameConfig {

    public GameConfig()
    {
 
    }
    /// <summary>
    /// Maps each base category to its default item id; isBaseDress looks up its keys, and
    /// getReplaceItems can be given it as the dictionary to scan. It is a public static mutable
    /// dictionary, so a change by one caller is seen by all.
    /// </summary>
    public static Dictionary<string, string> dic_dreeses = new Dictionary<string, string>()
    {
        {"hair", "hair_0"},
        {"face", "face_0"},
        {"top", "top_0"},
        {"pants", "pants_0"},
        {"shoes", "shoes_0"}
    };

    public static string default_face = "face_0";

    /// <summary>
    /// Modes with no case here return 0; the other helpers keyed by mode return an empty string
    /// instead.
    /// </summary>
    public static int getNumByGameMode(Room.GameMode gameMode)
    {
        switch(gameMode)
        {
        case Room.GameMode.landlord:
            return Flag.landlordNum;
        case Room.GameMode.survival:
            return Flag.survivalNum;
        case Room.GameMode.escape:
            return Flag.escapeNum;
        case Room.GameMode.team:
            return Flag.teamNum;
        }
        return 0;
    }

    /// <summary>
    /// The mode is picked from the modes that getUsefulMode allows for the map, using a Random
    /// seeded with the given seed, so the same seed and map give the same pick.
    /// </summary>
    public static Room.GameMode getRandomGameMode(int seed,MapConfigModel configModel)
    {
        List<Room.GameMode> ls = getUsefulMode(configModel);
        int num = new System.Random(seed).Next(0, ls.Count);
        return ls[num];
    }

    public static string getNameByGameMode(Room.GameMode gameMode)
    {
        switch (gameMode)
        {
            case Room.GameMode.landlord:
                return Flag.landlordName;
            case Room.GameMode.survival:
                return Flag.survivalName;
            case Room.GameMode.escape:
                return Flag.escapeName;
            case Room.GameMode.team:
                return Flag.teamName;
        }
        return string.Empty;
    }

    public static string getPicNameByGameMode(Room.GameMode gameMode)
    {
        switch (gameMode)
        {
            case Room.GameMode.landlord:
                return Flag.landlordPicName;
            case Room.GameMode.survival:
                return Flag.survivalPicName;
            case Room.GameMode.escape:
                return Flag.escapePicName;
            case Room.GameMode.team:
                return Flag.teamPicName;
        }
        return string.Empty;
    }

    /// <summary>
    /// A zero sphere count costs nothing. Otherwise the base cost is half the steps, truncated,
    /// times 100, and each sphere adds that base again. Example: 7 steps and 2 spheres give
    /// (int)3.5 = 3, so 300, and 300 + 600 = 900.
    /// </summary>
    public static int getNeedMoneyByTNum(int totalStep, int timeSphereNum)
    {
        if(timeSphereNum==0)
        {
            return 0;
        }
       int needTime = (int)(totalStep * 0.5);
       int needMoney = needTime * 100;
       return needMoney + needMoney * timeSphereNum;
    }

    /// <summary>
    /// Returns the normal sprite name as the key and the pressed sprite name as the value; team and
    /// any other mode fall to the default, an empty pair.
    /// </summary>
    public static KeyValuePair<string, string> getBgByGameMode(Room.GameMode gameMode)
    {
        switch (gameMode)
        {
            case Room.GameMode.survival:
                return new KeyValuePair<string, string>(Flag.survivalbgNormalName, Flag.survivalbgPressName);
            case Room.GameMode.landlord:
                return new KeyValuePair<string, string>(Flag.landlordbgNormalName, Flag.landlordbgPressName);
            case Room.GameMode.escape:
                return new KeyValuePair<string, string>(Flag.escapebgNormalName, Flag.escapebgPressName);
            default:
                return new KeyValuePair<string, string>(string.Empty, string.Empty);
        }
    }

    public static string getPicNameByRoomMode(Room.RoomState roomState)
    {
        switch (roomState)
        {
            case Room.RoomState.Playing:
                return Flag.roomPlayingName;
            case Room.RoomState.Waiting:
                return Flag.roomWatingName;
        }
        return string.Empty;
    }

    public static string getStateByRoomMode(Room.RoomState roomState)
    {
        switch (roomState)
        {
            case Room.RoomState.Playing:
                return Flag.roomPlayingName;
            case Room.RoomState.Waiting:
                return Flag.roomWatingName;
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns the text before the first '_', skipping empty pieces, so "top_3" gives "top". An id
    /// with no '_' comes back whole.
    /// </summary>
    public static string getCategoryById(string contentId)
    {
        return contentId.Split(new char[]{'_'},System.StringSplitOptions.RemoveEmptyEntries)[0];
    }

    /// <summary>
    /// Collects the entries whose value contains the category of dressName, or whose key occurs
    /// inside dressName. Example: "top_3" has category "top" and matches the pair top→top_0 in
    /// dic_dreeses.
    /// </summary>
    public static Dictionary<string, string> getReplaceItems(string dressName, Dictionary<string, string> dic_dress)
    {
        string category = getCategoryById(dressName);
        Dictionary<string, string> ls = new Dictionary<string,string>();
        foreach (var item in dic_dress)
        {
            if (item.Value.Contains(category)||dressName.Contains(item.Key))
            {
                ls.Add(item.Key,item.Value);
            }
        }
        return ls;
    }

    /// <summary>
    /// Puts on or takes off one item and returns the new outfit string. An id containing '^'
    /// replaces the whole outfit. If the outfit already holds a '^' id, single items are not added
    /// and the outfit stays as it is. In the other cases the item goes through
    /// getFormatAloneContent, which swaps out any item of the same category.
    /// </summary>
    public static string useDress(string currentConfig, string contentId,bool used)
    {
        if (!used)//脱衣服
        {
            return removeContent(currentConfig, contentId);
        }
        if (string.IsNullOrEmpty(currentConfig))
        {
            return contentId;
        }
        string dressId = contentId.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries)[0];
        //如果穿的是全套衣服
        if (contentId.Contains("^"))
        {
            currentConfig = contentId;
            return currentConfig;
        }
        if (currentConfig.Contains("^"))//需要留一套全套衣服的话，多余的都脱光
        {
            return currentConfig;
        }
        if (string.IsNullOrEmpty(currentConfig))
        {
            currentConfig = contentId;
            return currentConfig;
        }
        return getFormatAloneContent(currentConfig, contentId,true);
    }

    /// <summary>
    /// Only the first form that matches is removed: "id," is tried first, then ",id", then the bare
    /// id. The result is then trimmed of commas at both ends. Example: "a,b,c" without "c" has no
    /// "c," but has ",c", so it becomes "a,b".
    /// </summary>
    public static string removeContent(string currentConfig, string contentId)
    {
        if (string.IsNullOrEmpty(currentConfig))
        {
            return currentConfig;
        }
        if (currentConfig.Contains(contentId+","))
        {
            currentConfig = currentConfig.Replace(contentId + ",","");
        }
        else if(currentConfig.Contains(","+contentId))
        {
            currentConfig = currentConfig.Replace("," + contentId, "");
        }
        else if (currentConfig.Contains(contentId))
        {
            currentConfig = currentConfig.Replace(contentId, "");
        }
        return currentConfig.Trim(new char[] { ',' });
    }

    /// <summary>
    /// When replace is true, it walks the comma entries of the original string. The first entry
    /// that contains the new id's category is replaced by contentId and the method returns at once.
    /// Before that, each entry whose own category occurs inside contentId is removed from the
    /// string. Example: "hair_1,top_2" with "top_5" skips "hair_1" and turns "top_2" into "top_5".
    /// If nothing was replaced, the id is appended unless the string already contains it.
    /// </summary>
    public static string getFormatAloneContent(string currentConfig,string contentId, bool replace)
    {
        if (string.IsNullOrEmpty(currentConfig))
        {
            return contentId;
        }
        if (replace)
        {
            string[] split = currentConfig.Split(new char[]{','}, System.StringSplitOptions.RemoveEmptyEntries);
            string category = contentId.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries)[0];
            for (int i = 0; i < split.Length; i++)
            {
                if (split[i].Contains(category))
                {
                    // string.Replace swaps every occurrence of this entry text, not only the one
                    // at this position.
                    currentConfig = currentConfig.Replace(split[i], contentId);
                    return currentConfig;
                }
                else
                {
                    string untilsCategory = split[i].Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries)[0];
                    if (contentId.Contains(untilsCategory))
                    {
                        currentConfig = removeContent(currentConfig, split[i]);
                    }
                }
            }
        }
        if (!currentConfig.Contains(contentId))
        {
            string mot = "," + contentId;
            currentConfig += mot;
            currentConfig = currentConfig.Trim(new char[] { ',' });
        }
        return currentConfig;
    }

    public static bool isBaseDress(string category)
    {
        return dic_dreeses.ContainsKey(category);
    }

    /// <summary>
    /// A '-' in the id marks a half dress and a '^' marks a whole dress; useDress relies on the
    /// same '^' test.
    /// </summary>
    public static bool isHalfDress(MerchaniseConfigModel mcm)
    {
        return mcm.Id.Contains('-');
    }

    public static bool isWholeDress(MerchaniseConfigModel mcm)
    {
        return mcm.Id.Contains('^');
    }

    /// <summary>
    /// Gives 100 coins per step of currentStep beyond totalStep; the result is negative when
    /// currentStep is smaller.
    /// </summary>
    public static int getABaseCoin(int totalStep,int currentStep)
    {
        return (currentStep - totalStep) * 100;
    }

    /// <summary>
    /// Doubles with each streak step from 0.1, capped at 2^7. Examples: 1 gives 0.1, 3 gives 0.4,
    /// and 8 or more give 12.8. Zero or negative streaks give 0.
    /// </summary>
    public static float getSteakAdd(int steakNum)
    {
        if (steakNum <= 0)
        {
            return 0f;
        }
       double baseNum =  System.Math.Pow(2,steakNum - 1);
       if (baseNum >= System.Math.Pow(2, 7))
       {
           baseNum = System.Math.Pow(2, 7);
       }
       return (float)(0.1 * baseNum);
    }

    /// <summary>
    /// Adds the change but clamps the balance at zero, so spending more than is held leaves 0
    /// instead of a negative balance.
    /// </summary>
    public static int getCoin(int curCoin, int addCoin)
    {
        int num = curCoin + addCoin;
        if (num < 0)
        {
            num = 0;
        }
        return num;
    }

    /// <summary>
    /// Prop cards cost num times the first price; every other item returns the price at dayIndex,
    /// with num unused.
    /// </summary>
    public static int getCoinDiamondByMer(MerchaniseConfigModel mcm,int dayIndex,int num)
    {
        if(mcm is PropCardConfigModel)
            return num * mcm.Prices[0];
        return mcm.Prices[dayIndex];
    }

    //KeyValuePair<int, int> 第一个是coin，第二个是钻石
    public static KeyValuePair<int, int> getCoinDiamondByMer(Dictionary<MerchaniseConfigModel,int> dic_mcm)
    {
        int coin = 0;
        int diamond = 0;
        // Entries whose price type matches neither the diamond type nor the coin type add to
        // neither total. Diamond entries pass their count as both the price index and the
        // quantity; coin entries pass index 0.
        foreach (var item in dic_mcm)
        {
            if (item.Key.MPriceType.ToLower() == Flag.rmbPriceType)
            {
                diamond += GameConfig.getCoinDiamondByMer(item.Key, item.Value, item.Value);
            }
            else if(item.Key.MPriceType.ToLower() == Flag.coinPriceType)
            {
                coin += GameConfig.getCoinDiamondByMer(item.Key, 0, item.Value);
            }
        }
        return new KeyValuePair<int, int>(coin,diamond);
    }

    public static bool isEnoughCoin(int totalCoin,int needCoin)
    {
        return totalCoin >= needCoin;
    }

    public static bool isEnoughDiamond(int totalDiamond, int needDiamond)
    {
        return totalDiamond >= needDiamond;
    }

    /// <summary>
    /// The price type is compared in lower case, and an item with any other price type is never
    /// affordable.
    /// </summary>
    public static bool isEnoughCoinOrDiamondM(MerchaniseConfigModel mcm, int totalMoney, int money)
    {
        if (mcm.MPriceType.ToLower() == Flag.rmbPriceType)
        {
            return isEnoughDiamond(totalMoney, money);
        }
        else if (mcm.MPriceType.ToLower() == Flag.coinPriceType)
        {
            return isEnoughCoin(totalMoney, money);
        }
        return false;
    }

    /// <summary>
    /// Durations above 400 days count as permanent.
    /// </summary>
    public static bool isAlwaysMer(int day)
    {
        return day > 400;
    }

    /// <summary>
    /// Permanent durations remove every entry containing contentId and add nothing. Otherwise an
    /// existing entry gets days added to the number after '~', keeping its original purchase time;
    /// "x@t~7" plus 3 becomes "x@t~10". With no existing entry, a new "contentId@now~days" entry is
    /// appended.
    /// </summary>
    public static string getFormatDays(string orgin,string contentId,int days)
    {
        if (isAlwaysMer(days))
        {
            string orginall = orgin;
            if (string.IsNullOrEmpty(orgin))
            {
                return string.Empty;
            }
            string[] split = orgin.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in split)
            {
                if (item.Contains(contentId))
                {
                    // Each removal goes on from the string left by the one before, so every
                    // matching entry ends up removed.
                    orginall = removeContent(orginall, item);
                }
            }
            
            return orginall;
        }
        if (orgin.Contains(contentId))
        {
            string[] split = orgin.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
            foreach (var item in split)
            {
                if (item.Contains(contentId))
                {
                    string[] splitDate = item.Split(new char[] { '~' }, System.StringSplitOptions.RemoveEmptyEntries);
                    int totalDay = int.Parse(splitDate[1]);
                    int tDay = totalDay + days;
                    string newId = splitDate[0] + "~" + tDay;
                    orgin = orgin.Replace(item, newId); 
                    return orgin;
                }
            }
        }
        string oldId = string.Format("{0}@{1}~{2}", contentId, System.DateTime.Now, days);
        if (string.IsNullOrEmpty(orgin))
        {
            return oldId;
        }
        else
        {
            string mot = "," + oldId;
            orgin += mot;
            orgin = orgin.Trim(new char[] { ',' });
            return orgin;
        }
    }

    /// <summary>
    /// Gives the absolute whole-day gap between the two instants, truncated, so the argument order
    /// does not matter and 47 hours count as 1 day.
    /// </summary>
    public static int DateDiff(System.DateTime DateTime1, System.DateTime DateTime2)
    {
        System.TimeSpan ts1 = new System.TimeSpan(DateTime1.Ticks);
        System.TimeSpan ts2 = new System.TimeSpan(DateTime2.Ticks);
        System.TimeSpan ts = ts1.Subtract(ts2).Duration();
        return ts.Days;
    }

    /// <summary>
    /// Unlike DateDiff, this compares calendar dates only and keeps the sign: it is positive when
    /// the first date is later.
    /// </summary>
    public static int OnlyGetUseDay(System.DateTime DateTime1, System.DateTime DateTime2)
    {
        return DateTime1.Date.Subtract(DateTime2.Date).Days;
    }

    //商品在道具商店里，返回  FA2BE@2015/4/29 16:16:13~7  剩余七天
    public static int getLeftDayByPayState(string payState)
    {
        if (string.IsNullOrEmpty(payState)||!payState.Contains('@'))
        {
            return 0;
        }
        string[] daySplit = payState.Split(new char[]{'@'},System.StringSplitOptions.RemoveEmptyEntries);
        string[] splitDay = daySplit[1].Split(new char[] { '~' }, System.StringSplitOptions.RemoveEmptyEntries);
        System.DateTime payTime = System.DateTime.Parse(splitDay[0]);
        int payDays = DateDiff(System.DateTime.Now, payTime);
        int leftDays = int.Parse(splitDay[1]) - payDays;
        return leftDays;
    }



    /// <summary>
    /// Returns -1 for an empty input; otherwise it gives how many calendar days have passed from
    /// the given date to today.
    /// </summary>
    public static int getLeftDay(string originDay)
    {
        if (string.IsNullOrEmpty(originDay))
        {
            return -1;
        }
        System.DateTime dt = System.DateTime.Parse(originDay);
        return OnlyGetUseDay(System.DateTime.Now,dt);
    }

    /// <summary>
    /// The allowed modes depend only on the map's maximum player count. Any count other than 2, 3
    /// or 4 gives an empty list.
    /// </summary>
    public static List<Room.GameMode> getUsefulMode(MapConfigModel mapConfigModel)
    {
        List<Room.GameMode> ls = new List<Room.GameMode>();
        switch (mapConfigModel.MaxPersonNum)
        {
            case 2:
                ls.Add(Room.GameMode.survival);
                break;
            case 3:
                ls.Add(Room.GameMode.survival);
                ls.Add(Room.GameMode.landlord);
                ls.Add(Room.GameMode.escape);
                break;
            case 4:
                ls.Add(Room.GameMode.survival);
                ls.Add(Room.GameMode.escape);
                ls.Add(Room.GameMode.team);
                break;
        }
        return ls;
    }


    //商品在道具商店里，返回  FA2BE@2015/4/29 16:16:13~7  剩余七天
    public static KeyValuePair<string, int> getLeftDayMerByPayState(string payState)
    {
        if (string.IsNullOrEmpty(payState) || !payState.Contains('@'))
        {
            return new KeyValuePair<string, int>(string.Empty, -1);
        }
        string[] daySplit = payState.Split(new char[] { '@' }, System.StringSplitOptions.RemoveEmptyEntries);
        string[] splitDay = daySplit[1].Split(new char[] { '~' }, System.StringSplitOptions.RemoveEmptyEntries);
        System.DateTime payTime = System.DateTime.Parse(splitDay[0]);
        int payDays = DateDiff(System.DateTime.Now, payTime);
        int leftDays = int.Parse(splitDay[1]) - payDays;
        return new KeyValuePair<string,int>(daySplit[0],leftDays);
    }



    //返回block得占几格，以及pos，返回id像10，11，12
    public static string[] getAllBlockNums(string blockOrId)
    {
       return blockOrId.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
    }

    /// <summary>
    /// With no list, it starts a new one holding only the buff. Otherwise it removes the first buff
    /// with the same Index and appends the new one, changing and returning the caller's list, so
    /// each Index ends up with at most one entry added this way.
    /// </summary>
    public static List<BuffConfigModel> ls_getAloneBuffConfigModel(BuffConfigModel buff, List<BuffConfigModel> currentBuffs)
    {
        if (currentBuffs == null)
        {
            List<BuffConfigModel> ls = new List<BuffConfigModel>();
            ls.Add(buff);
            return ls;
        }
        BuffConfigModel getBuff = currentBuffs.Where(item => item.Index == buff.Index).FirstOrDefault();
        if (getBuff != null)
        {
            currentBuffs.Remove(getBuff);
        }
        currentBuffs.Add(buff);
        return currentBuffs;
    }

    /// <summary>
    /// Keeps the last three decimal digits, so 12034 gives 34.
    /// </summary>
    public static int getWayNumByWayId(int wayId)
    {
        return wayId % 1000;
    }
}
