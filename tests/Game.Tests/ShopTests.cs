/*
 * Tests the hall's shop, cart, wardrobe and account panels end to end. A player reaches the hall
 * and taps through the panels by node name. Each test then checks the client's labels and, under
 * world.server.stateLock, the server's Account. serverHas polls because a tap's request reaches
 * the server some time later, while server reads once. Prices and balances in the comments below
 * are worked from the asserted labels: a player starts with 2000 coins and 20 diamonds.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

/// <summary>The hall's shop and wardrobe, and the rename, binding, rating and pay panels.</summary>
public class ShopTests
{
    /// <summary>A new player in the hall, as a boy: the New set taps and names itself; the old set registers, makes a role and picks a channel.</summary>
    private static Player inHall(World world, string name, bool newSet = true, int loginsBefore = 0)
    {
        // Seeds the saved login count before the client starts, in the folder beside webRoot named
        // after the player; the tests elsewhere read this folder as p.home/persistent.
        if (loginsBefore > 0)
        {
            string persistent = Path.Combine(Path.GetDirectoryName(world.webRoot), name, "persistent");
            Directory.CreateDirectory(persistent);
            // One tab-separated entry: key, I, value. With loginsBefore 2, the client starts
            // having counted two logins.
            File.WriteAllText(Path.Combine(persistent, "playerprefs.txt"), Flag.loginNumFlag + "\tI\t" + loginsBefore + "\n");
        }
        Player p = world.Player(name, newSet);
        p.EnterHall(name, newSet);
        return p;
    }

    /// <summary>The shop open, every tab filled (the pet tab is the last).</summary>
    private static void openShop(Player p)
    {
        p.Send("click btn_shop");
        // The pet tab fills last, so seeing its item means every tab has loaded.
        Assert.True(p.WaitFor("label_name: 小猫"), p.Output);
    }

    /// <summary>Reads the server's state of an account, under its lock.</summary>
    private static T server<T>(World world, string name, Func<Account, T> read)
    {
        // Whatever the test needs must be taken out inside read, while the lock is held.
        lock (world.server.stateLock)
            return read(world.server.getAccountByName(name));
    }

    /// <summary>Waits until the server's state of an account holds.</summary>
    private static bool serverHas(World world, string name, Func<Account, bool> holds, double seconds = 10)
    {
        // Checks every 100 ms until holds is true or time runs out. Each check takes the lock
        // anew, so the server can move on between checks.
        for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(100))
            if (server(world, name, holds))
                return true;
        return false;
    }

    private static Content content(Account account, string category, string detailCategory)
    {
        // Searches only the boy role's list. FirstOrDefault gives null when that category pair is
        // not owned, which the tests use as not bought.
        return account.dic_contents["boy"].FirstOrDefault(c => c.Category == category && c.DetailCategory == detailCategory);
    }

    [Fact]
    public void theShopListsTheRolesGoodsAndPropCardsAndOpensAnItemsDetails()
    {
        using (World world = new World())
        {
            Player p = inHall(world, "browser");
            p.Send("click btn_shop");
            foreach (string name in new[] { "刺猬头", "星空背景", "伸懒腰", "登场口号", "炸弹卡", "改名卡", "小狗" })
                Assert.True(p.WaitFor("label_name: " + name), p.Output);
            // The details panel must show the item as not bought and aimed at the road.
            p.Send("click 炸弹卡");
            Assert.True(p.WaitFor("label_name: 炸弹卡"), p.Output);
            Assert.True(p.WaitFor("label_payState: 期限: 未购买"), p.Output);
            Assert.True(p.WaitFor("label_target: 目标类型: 路面"), p.Output);
        }
    }

    [Fact]
    public void previewedDressesGoIntoTheCart()
    {
        using (World world = new World())
        {
            Player p = inHall(world, "previewer", newSet: false);
            openShop(p);
            // each preview loads the piece onto the figure before the next one
            p.Send("click 刺猬头");
            p.Send("wait 1");
            p.Send("click 条纹衫");
            p.Send("wait 1");
            p.Send("click btn_saveDresses");
            // Saving the previewed pieces puts both in the cart: 5 diamonds for the hair and 300
            // coins for the shirt.
            Assert.True(p.WaitFor("label_title: " + Flag.hasAddToMert), p.Output);
            p.Send("click btn_meccart");
            Assert.True(p.WaitFor("label_diamon: 5"), p.Output);
            Assert.True(p.WaitFor("label_coin: 300"), p.Output);
            Assert.True(p.WaitFor("label_name: 刺猬头"), p.Output);
            Assert.True(p.WaitFor("label_name: 条纹衫"), p.Output);

            // the cart goes with the hall: back in it, the same goods go into an empty cart
            p.Send("click btn_closeMeccart");
            // The bomb card is put in the cart before leaving. After coming back, the cart totals
            // 400 coins: 100 for one bomb card plus 300 for the shirt. So the earlier bomb card is
            // gone.
            p.Send("click 炸弹卡/btn_addToMeccart");
            p.Send("click btn_closeShop");
            p.Send("click btn_exitHall");
            Assert.True(p.WaitFor("scene: chooseRole", 60), p.Output);
            Assert.NotNull(p.UiLine("channel(Clone)"));
            p.Send("click channel(Clone)");
            Assert.True(p.WaitFor("scene: hall", 60), p.Output);
            openShop(p);
            p.Send("click 炸弹卡/btn_addToMeccart");
            p.Send("click 条纹衫/btn_addToMeccart");
            p.Send("click btn_meccart");
            Assert.NotNull(p.UiLine("meccartPanel/label_coin label \"400\""));
        }
    }

    [Fact]
    public void theCartAndASingleItemAreBoughtWithTheChosenDays()
    {
        using (World world = new World())
        {
            Player p = inHall(world, "buyer");
            openShop(p);
            p.Send("click 刺猬头/btn_addToMeccart");
            p.Send("click 条纹衫/btn_addToMeccart");
            p.Send("click 小卷发/btn_addToMeccart");
            p.Send("click btn_meccart");
            // The shirt and the curly hair cost 300 coins each, giving 600; removing the curly
            // hair leaves 300.
            Assert.True(p.WaitFor("label_coin: 600"), p.Output);
            p.Send("click 小卷发/btn_remove");
            Assert.True(p.WaitFor("label_coin: 300"), p.Output);
            // Adding time to the hair raises it from 5 to 10 diamonds and from 7 to 30 days.
            p.Send("click 刺猬头/btn_add");
            Assert.True(p.WaitFor("label_diamon: 10"), p.Output);
            Assert.True(p.WaitFor("label_daysOrNum: 30天"), p.Output);
            p.Send("click btn_purchaseMeccart");
            Assert.True(p.WaitFor("label_title: " + Flag.purchaseSuccess), p.Output);
            // 2000 coins minus 300 for the shirt.
            Assert.True(p.WaitFor("label_coin: 1700"), p.Output);

            p.Send("click 跑鞋/btn_pay");
            Assert.True(p.WaitFor("label_diamonOrCoin: 300"), p.Output);
            p.Send("click purchaseItem/btn_add");
            Assert.True(p.WaitFor("label_diamonOrCoin: 600"), p.Output);
            p.Send("click btn_purchaseOne");
            // 1700 minus 600 for 30 days of shoes gives 1100. Diamonds fall from 20 to 10 for the
            // hair.
            Assert.True(p.WaitFor("label_coin: 1100"), p.Output);
            // PayState ends with ~ and the bought days: 30 for hair and shoes, 7 for the shirt.
            Assert.True(serverHas(world, "buyer", a => a.info.Money == 1100 && a.info.Diamond == 10
                && content(a, "装扮", "shoes") != null && content(a, "装扮", "shoes").PayState.EndsWith("~30")
                && content(a, "装扮", "hair").PayState.EndsWith("~30") && content(a, "装扮", "top").PayState.EndsWith("~7")), p.Output);
        }
    }

    [Fact]
    public void aPurchaseBeyondTheCoinsIsRefusedBeforeItIsSent()
    {
        using (World world = new World())
        {
            Player p = inHall(world, "spender");
            openShop(p);
            p.Send("click 小卷发/btn_addToMeccart");
            p.Send("click 条纹衫/btn_addToMeccart");
            p.Send("click btn_meccart");
            // Two adds on each item bring the cart to 3000 coins, above the 2000 the player holds.
            foreach (string name in new[] { "小卷发", "小卷发", "条纹衫", "条纹衫" })
                p.Send("click " + name + "/btn_add");
            Assert.True(p.WaitFor("label_coin: 3000"), p.Output);
            p.Send("click btn_purchaseMeccart");
            Assert.True(p.WaitFor("label_title: " + Flag.coinNotEnough), p.Output);
            p.Send("wait 1");
            // The server is untouched: money stays 2000 and no content was added, so the refusal
            // happened on the client.
            Assert.Equal(2000, server(world, "spender", a => a.info.Money));
            Assert.Equal(0, server(world, "spender", a => a.dic_contents.Values.Sum(l => l.Count)));
        }
    }

    [Fact]
    public void expiredRentalsComeBackAsARenewalCart()
    {
        using (World world = new World())
        {
            Player p = inHall(world, "renter", newSet: false);
            openShop(p);
            p.Send("click 刺猬头/btn_pay");
            p.Send("click btn_purchaseOne");
            Assert.True(p.WaitFor("label_title: " + Flag.purchaseSuccess), p.Output);
            Assert.True(serverHas(world, "renter", a => content(a, "装扮", "hair") != null));
            lock (world.server.stateLock)
                content(world.server.getAccountByName("renter"), "装扮", "hair").PayState = "hair_1@" + DateTime.Now.AddDays(-8) + "~7";
            p.Send("click btn_exitHall");
            Assert.True(p.WaitFor("scene: chooseRole", 60), p.Output);
            Assert.NotNull(p.UiLine("channel(Clone)"));
            p.Send("click channel(Clone)");
            Assert.True(p.WaitFor("scene: hall", 60), p.Output);
            Assert.True(p.WaitFor("label_title: " + Flag.meccartPassTitle), p.Output);
            Assert.True(p.WaitFor("label_name: 刺猬头"), p.Output);
            // The expired hair is taken off the account and offered in a renewal cart.
            Assert.Null(server(world, "renter", a => content(a, "装扮", "hair")));
            p.Send("click btn_purchaseMeccart");
            // Buying the renewal cart gives the hair back for another 5 diamonds: 20 − 5 − 5 = 10.
            Assert.True(serverHas(world, "renter", a => content(a, "装扮", "hair") != null && a.info.Diamond == 10), p.Output);
        }
    }

    [Fact]
    public void theWardrobeWearsEquipsAndRandomisesOwnedContentAndTheSeatFollows()
    {
        using (World world = new World())
        {
            Player p = inHall(world, "dresser", newSet: false);
            openShop(p);
            p.Send("click 刺猬头/btn_addToMeccart");
            p.Send("click 大步走/btn_addToMeccart");
            p.Send("click btn_meccart");
            p.Send("click btn_purchaseMeccart");
            Assert.True(p.WaitFor("label_title: " + Flag.purchaseSuccess), p.Output);
            p.Send("click btn_closeShop");
            p.Send("click btn_multi");
            p.Send("click btn_right");
            p.Send("wait 1");
            p.Send("input input_roomName closet");
            p.Send("click btn_createRoom");
            Assert.True(p.WaitFor("label_roomName: closet"), p.Output);

            p.Send("click btn_wardrobe");
            Assert.NotNull(p.UiLine("hair_1/label_leftDay label \"7天\""));
            p.Send("click hair_1");
            p.Send("click walk_1");
            p.Send("click random_hair");
            Assert.NotNull(p.UiLine("hair_1/sprite_hasEquip sprite"));
            // One check covers all three clicks: the role's current dress, the hair used and set
            // to random, and the walk motion equipped.
            Assert.True(serverHas(world, "dresser", a => a.info.Dic_allRolesInfo["boy"].CurrentDress == "hair_1" && content(a, "装扮", "hair").Used == "hair_1"
                && content(a, "装扮", "hair").IsRandom && content(a, "动作", "行走动作").Equip == "walk_1"), p.Output);
            p.Send("click btn_closeWardrobe");
            // Closing the wardrobe carries the dress to the room's first seat.
            Assert.True(serverHas(world, "dresser", a => world.server.dic_rooms.Values.Single(r => r.room.Name == "closet").room.PlayInfos[0].CurrentDress == "hair_1"), p.Output);

            // back in the hall, the equipped motion sits in its slot, shows its days and is put to use from its box
            p.Send("click btn_exitHall");
            Assert.True(p.WaitFor("scene: chooseRole", 60), p.Output);
            Assert.NotNull(p.UiLine("channel(Clone)"));
            p.Send("click channel(Clone)");
            Assert.True(p.WaitFor("scene: hall", 60), p.Output);
            p.Send("click btn_wardrobe");
            p.Send("click 行走动作_slot1");
            // The walk motion bought for 7 days shows 7 days left.
            Assert.True(p.WaitFor("label_payState: 期限: 剩余7天"), p.Output);
            p.Send("click usedItemMsgBox/btn_use");
            Assert.True(serverHas(world, "dresser", a => a.info.Dic_allRolesInfo["boy"].CurrentWalkMotion == "walk_1"), p.Output);
        }
    }

    [Fact]
    public void aRenameCardRenamesTheRoleEverywhereAndIsUsedUp()
    {
        using (World world = new World())
        {
            Player p = inHall(world, "oldname", newSet: false);
            openShop(p);
            p.Send("click 改名卡/btn_pay");
            Assert.True(p.WaitFor("label_diamonOrCoin: 10"), p.Output);
            p.Send("click btn_purchaseOne");
            Assert.True(p.WaitFor("label_title: " + Flag.purchaseSuccess), p.Output);
            p.Send("click btn_changeName");
            p.Send("input innput_name newname");
            p.Send("click btn_okName");
            Assert.True(p.WaitFor("label_title: " + Flag.changeNameSuccess), p.Output);
            Assert.True(p.WaitFor("label_name: newname"), p.Output);
            // The card is used up and gone from the props. The account is now found under its new
            // name, and the boy role carries that name.
            Assert.False(server(world, "newname", a => a.info.Dic_allProps.ContainsKey("changeName")));
            Assert.Equal("newname", server(world, "newname", a => a.info.Dic_allRolesInfo["boy"].Name));
        }
    }

    [Fact]
    public void renamingWithoutACardIsRefused()
    {
        using (World world = new World())
        {
            Player p = inHall(world, "cardless", newSet: false);
            p.Send("click btn_changeName");
            Assert.True(p.WaitFor("label_title: " + Flag.notHasChangeNamePurchase), p.Output);
            // No rename input opens: within 2 s no OK button appears.
            Assert.Null(p.UiLine("btn_okName", 2));
        }
    }

    [Fact]
    public void aGuestBindsAnAccountOnTheThirdLogin()
    {
        using (World world = new World())
        {
            // One login short of the bind threshold, so this login is the one that shows binding.
            Player p = inHall(world, "guest", loginsBefore: Flag.loginNumShowBind - 1);
            Assert.NotNull(p.UiLine("btn_binding button enabled"));
            p.Send("input input_account guest01");
            p.Send("input input_password secret1");
            p.Send("input input_confirmpassword secret1");
            p.Send("click btn_binding");
            Assert.True(p.WaitFor("label_title: " + Flag.bindingSuccess), p.Output);
            // The server must hold the new user name and password with the guest flag cleared, and
            // the client must save the account name in its prefs.
            Assert.True(serverHas(world, "guest", a => a.userName == "guest01" && a.password == "secret1" && !a.info.IsGuest), p.Output);
            Assert.Contains("guest01", File.ReadAllText(Path.Combine(p.home, "persistent", "playerprefs.txt")));
        }
    }

    [Fact]
    public void theRatingPromptAfterEnoughLoginsRatesOnce()
    {
        using (World world = new World())
        {
            Player p = inHall(world, "rater", loginsBefore: Flag.loginNumShowRating - 1);
            Assert.NotNull(p.UiLine("btn_rate button enabled"));
            p.Send("click btn_rate");
            // The printed url must be the AppstoreUrl read from the android version.xml under
            // webRoot.
            Assert.True(p.WaitFor("url: " + new XmlSerializerUtils<VersionConfigs>().Deserialize(Path.Combine(world.webRoot, "android", "version.xml")).AppstoreUrl), p.Output);
            Assert.True(serverHas(world, "rater", a => a.rated), p.Output);
            // Once rated, the button is gone and the prefs hold the rated flag set to yes.
            Assert.Null(p.UiLine("btn_rate", 2));
            Assert.Contains(Flag.isRatingBefore + "\tS\t" + Flag.yes, File.ReadAllText(Path.Combine(p.home, "persistent", "playerprefs.txt")));
        }
    }

    [Fact]
    public void thePayPanelShowsTheOffersAndBuysNothingHere()
    {
        using (World world = new World())
        {
            Player p = inHall(world, "payer");
            openShop(p);
            p.Send("click btn_pay");
            // Each offer pairs a price with its diamonds: 6 with 60, 30 with 300, 68 with 680.
            foreach (string[] offer in new[] { new[] { "6", "60" }, new[] { "30", "300" }, new[] { "68", "680" } })
            {
                Assert.True(p.WaitFor("label_price: " + offer[0]), p.Output);
                Assert.True(p.WaitFor("label_diamondNum: " + offer[1]), p.Output);
            }
            p.Send("click diamond_60");
            p.Send("wait 2");
            // Tapping an offer buys nothing: diamonds stay at the starting 20 on the server and on
            // the shop label.
            Assert.Equal(20, server(world, "payer", a => a.info.Diamond));
            Assert.EndsWith("label_diamond label \"20\"", p.UiLine("shopPanel/label_diamond"));
        }
    }
}
