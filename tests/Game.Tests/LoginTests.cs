/*
 * Drives client players in a shared World through the login and choose-role scenes, in both UI
 * sets (newSet), and checks the printed output, the UI dump, the saved playerprefs.txt and the
 * server's accounts. Small helpers boot a player to the login scene, quick-register it, or take a
 * new-set player into the hall, and the tests chain them. Several tests dispose a player and boot
 * another under the same default name, so that state saved by the first run is read at the next
 * login. The server-list tests rewrite server.xml under the web root, so each edit must come
 * before the boot that should see it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>Log in, register, choose a role, enter the hall: the login and choose-role scenes, both sets.</summary>
public class LoginTests
{
    /// <summary>
    /// Creates the player and waits for the login scene. The first scene gets 60 seconds, twice
    /// arrive's default.
    /// </summary>
    private static Player boot(World world, string name = "p1", bool newSet = false)
    {
        Player p = world.Player(name, newSet);
        arrive(p, "login", 60);
        return p;
    }

    /// <summary>Waits for the scene, then for a frame of it, so that its scripts have started.</summary>
    private static void arrive(Player p, string scene, double seconds = 30)
    {
        // On timeout the whole output so far becomes the failure message.
        Assert.True(p.WaitFor("scene: " + scene, seconds), p.Output);
        p.Ui();
    }

    /// <summary>
    /// Old-set path: it opens the login panel, then uses its quick-register button, and needs the
    /// choose-role scene to follow within 30 seconds.
    /// </summary>
    private static void quickRegist(Player p)
    {
        p.Send("click loginPanel/btn_login");
        p.Send("click btn_quiceRegist");
        arrive(p, "chooseRole");
    }

    /// <summary>
    /// New-set path for a player with no role yet: btn_login leads to chooseRole, btn_random fills
    /// in a name, and btn_enterhall takes it into the hall. A returning new-set player skips
    /// chooseRole instead, as oneTapRegistersAGuest… shows.
    /// </summary>
    private static void enterHallAsNewPlayer(Player p)
    {
        p.Send("click btn_login");
        arrive(p, "chooseRole");
        p.Send("click btn_random");
        p.Send("click btn_enterhall");
        arrive(p, "hall");
    }

    /// <summary>server.xml's one server entry, and a copy of it as a second server, 备用服务器 with id 2.</summary>
    private static string[] serverEntries(string xml)
    {
        // from is where the opening tag starts and to is just past the closing tag, so the
        // substring keeps both tags. Only the first block is taken, and both tags must be present;
        // without the opening tag, from is -1 and Substring throws.
        int from = xml.IndexOf("<ServerConfigModels>"), to = xml.IndexOf("</ServerConfigModels>") + "</ServerConfigModels>".Length;
        string one = xml.Substring(from, to - from);
        // Only the Id and the name change, so the copy has the same addresses and ports as the
        // first entry and is reachable unless a test changes a port.
        return new[] { one, one.Replace("<Id>1</Id>", "<Id>2</Id>").Replace("本地服务器", "备用服务器") };
    }

    /// <summary>
    /// Runs once for each UI set.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void aPickedServerIsShownAndRememberedAtTheNextLogin(bool newSet)
    {
        using (World world = new World())
        {
            string serverXml = Path.Combine(world.webRoot, "android", "server.xml");
            string xml = File.ReadAllText(serverXml);
            string[] entries = serverEntries(xml);
            // one player online makes a server of MaxNum 1 busy; the second entry's UDP port answers nothing
            string second = Regex.Replace(entries[1], "<UdpRemotePort>\\d+", "<UdpRemotePort>1");
            // The copy is inserted right after the first entry. Every MaxNum of 1000 becomes 1, so
            // both servers hold one player.
            File.WriteAllText(serverXml, xml.Replace(entries[0], entries[0] + second).Replace("<MaxNum>1000</MaxNum>", "<MaxNum>1</MaxNum>"));

            Player p = boot(world, newSet: newSet);
            // With nothing remembered yet, the login scene shows the appended entry, the one with
            // id 2.
            Assert.Contains("UI Root/showServerItem/label_serverName label \"备用服务器\"", p.Ui());
            p.Send("click showServerItem");
            // The first serverItem(Clone) in the list is the original entry, so the shown name
            // changes to 本地服务器.
            p.Send("click serverItem(Clone)");
            Assert.Contains("UI Root/showServerItem/label_serverName label \"本地服务器\"", p.Ui());
            // Either way, p ends up logged on to the id-1 server and takes its single slot.
            if (newSet)
            {
                p.Send("click btn_login");
                arrive(p, "chooseRole");
            }
            else
                quickRegist(p);
            // A second player in the same world opens the list, where id 1 must now show as busy.
            Player other = boot(world, "p2", newSet);
            other.Send("click showServerItem");
            Assert.NotNull(other.UiLine("grid/serverItem(Clone)/sprite_busyState sprite server_busy"));
            List<string> ui = other.Ui();
            // Finds the busy sprite's line, then searches backward from it for the nearest
            // label_index line, which belongs to the same item and must read 1.
            int busy = ui.FindIndex(l => l.EndsWith("grid/serverItem(Clone)/sprite_busyState sprite server_busy"));
            Assert.EndsWith("label_index label \"1\"", ui[ui.FindLastIndex(busy, l => l.Contains("grid/serverItem(Clone)/label_index"))]);
            // The id-2 entry has nobody on it, so it stays fluent.
            Assert.Contains(ui, l => l.EndsWith("grid/serverItem(Clone)/sprite_busyState sprite server_fluent"));
            // Both players are disposed; only what p saved is carried into the next boot.
            other.Dispose();
            p.Dispose();

            // Booted again under the default name p1, it shows the server it picked, not the
            // default id-2 entry.
            p = boot(world, newSet: newSet);
            Assert.Contains("UI Root/showServerItem/label_serverName label \"本地服务器\"", p.Ui());
            p.Dispose();

            // the remembered server's id is no longer in the list: the default server is shown
            File.WriteAllText(serverXml, xml.Replace("<Id>1</Id>", "<Id>3</Id>"));
            p = boot(world, newSet: newSet);
            // The remembered id 1 no longer exists, so the only entry, id 3, is shown.
            Assert.Contains("UI Root/showServerItem/label_index label \"3\"", p.Ui());
        }
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void aServerThatCannotBeReachedIsSaidSoAndAnotherCanBeTried(bool newSet)
    {
        using (World world = new World())
        {
            string serverXml = Path.Combine(world.webRoot, "android", "server.xml");
            string xml = File.ReadAllText(serverXml);
            string[] entries = serverEntries(xml);
            string one = entries[0], two = entries[1];
            // The first entry's TCP port. The copy carries the same number, so one replacement
            // covers either entry.
            string port = Regex.Match(one, "<RemoteServerPort>(\\d+)").Groups[1].Value;
            // Port 1 is used where nothing listens, so a login to an entry passed through down
            // fails.
            Func<string, string> down = s => s.Replace("<RemoteServerPort>" + port, "<RemoteServerPort>1");
            // the second server, shown first, answers nothing on its TCP port
            File.WriteAllText(serverXml, xml.Replace(one, one + down(two)));

            Player p = boot(world, newSet: newSet);
            // The new set connects straight from btn_login. The old set needs the login panel and
            // then quick registration. Both try the second entry, which is shown first and is
            // down.
            p.Send(newSet ? "click btn_login" : "click loginPanel/btn_login");
            if (!newSet)
                p.Send("click btn_quiceRegist");
            Assert.True(p.WaitFor("label_title: " + Flag.connetToServerFail), p.Output);
            p.Send("click msgBox/btn_confirm");
            if (!newSet)
                p.Send("click registPanel/btn_close");
            p.Send("click showServerItem");
            p.Send("click 本地服务器");
            if (newSet)
            {
                p.Send("click btn_login");
                arrive(p, "chooseRole");
                // The new set stops after the retry on the working server. The rest uses the old
                // set's saved account and login panel.
                return;
            }
            // Registers on 本地服务器, which is then the saved server.
            quickRegist(p);
            p.Dispose();

            // the saved server goes down: both logins say so, and the account logs in on the other server
            File.WriteAllText(serverXml, xml.Replace(one, down(one) + two));
            p = boot(world);
            p.Send("click loginPanel/btn_login");
            Assert.True(p.WaitFor("label_title: " + Flag.connetToServerFail), p.Output);
            p.Send("click msgBox/btn_confirm");
            // The second login path, through the registration panel, must fail in the same way.
            p.Send("click btn_changeAccount");
            p.Send("click registPanel/btn_login");
            Assert.True(p.WaitFor("label_title: " + Flag.connetToServerFail), p.Output);
            p.Send("click msgBox/btn_confirm");
            p.Send("click registPanel/btn_close");
            p.Send("click showServerItem");
            p.Send("click 备用服务器");
            p.Send("click loginPanel/btn_login");
            // The same saved account reaches chooseRole on the other server.
            arrive(p, "chooseRole");
        }
    }

    [Fact]
    public void registeringChecksTheRulesThenLogsIn()
    {
        using (World world = new World())
        {
            Player p = boot(world);
            p.Send("click loginPanel/btn_login");
            // Each rejected attempt waits for its message box title before the next input, so the
            // two rule checks are told apart. abc fails the account rule and 123 fails the
            // password rule.
            p.Send("input input_account abc");
            p.Send("click btn_regist");
            Assert.True(p.WaitFor("label_title: " + Flag.accountNotAllow), p.Output);
            p.Send("input input_account alice01");
            p.Send("input input_password 123");
            p.Send("click btn_regist");
            Assert.True(p.WaitFor("label_title: " + Flag.passwordNotAllow), p.Output);
            p.Send("input input_password secret01");
            p.Send("input input_confirmPassword secret01");
            p.Send("click btn_regist");
            arrive(p, "chooseRole");
            // The registered account name must be written to the player's persistent
            // playerprefs.txt.
            Assert.Contains("alice01", File.ReadAllText(Path.Combine(p.home, "persistent", "playerprefs.txt")));
        }
    }

    [Fact]
    public void quickRegisterMakesUpAnAccountAndLogsIn()
    {
        using (World world = new World())
        {
            Player p = boot(world);
            quickRegist(p);
            // Not anchored: some run of four letters and six digits must appear in the prefs file.
            Assert.Matches("[A-Za-z]{4}[0-9]{6}", File.ReadAllText(Path.Combine(p.home, "persistent", "playerprefs.txt")));
        }
    }

    [Fact]
    public void aSavedAccountLogsInWithOneClick()
    {
        using (World world = new World())
        {
            Player p = boot(world);
            p.Send("click loginPanel/btn_login");
            p.Send("input input_account bob0001");
            p.Send("input input_password secret01");
            p.Send("input input_confirmPassword secret01");
            p.Send("click btn_regist");
            arrive(p, "chooseRole");
            p.Dispose();

            p = boot(world);
            // At the next boot the saved account is shown on the login panel, and a single click
            // logs it in.
            Assert.Contains("UI Root/loginPanel/label_account label \"bob0001\"", p.Ui());
            p.Send("click loginPanel/btn_login");
            arrive(p, "chooseRole");
        }
    }

    [Fact]
    public void aSecondRegistrationOfAnAccountIsRefused()
    {
        using (World world = new World())
        {
            // Both players are created directly and the loop waits for each login scene, so both
            // forms are filled before either is submitted.
            Player p1 = world.Player("p1"), p2 = world.Player("p2");
            foreach (Player p in new[] { p1, p2 })
            {
                arrive(p, "login", 60);
                p.Send("click loginPanel/btn_login");
                p.Send("input input_account carol01");
                p.Send("input input_password secret01");
                p.Send("input input_confirmPassword secret01");
            }
            p1.Send("click btn_regist");
            arrive(p1, "chooseRole");
            // p2 submits only after p1 has reached chooseRole, so the account already exists on
            // the server.
            p2.Send("click btn_regist");
            Assert.True(p2.WaitFor("label_title: " + MSGFlag.ACCOUNTHASEXIST), p2.Output);
        }
    }

    [Fact]
    public void aWrongPasswordOrAnUnknownAccountIsRefused()
    {
        using (World world = new World())
        {
            Player p = boot(world);
            quickRegist(p);
            p.Dispose();
            p = boot(world);
            // After btn_changeAccount only the password is typed, so the account field must still
            // hold the quick-registered account. A wrong password gives PASSWORDWRONG.
            p.Send("click btn_changeAccount");
            p.Send("input input_password wrong999");
            p.Send("click registPanel/btn_login");
            Assert.True(p.WaitFor("label_title: " + MSGFlag.PASSWORDWRONG), p.Output);
            // The wrong password stays in its field; with an account that was never registered,
            // NOUSER comes back instead.
            p.Send("input input_account nobody01");
            p.Send("click registPanel/btn_login");
            Assert.True(p.WaitFor("label_title: " + MSGFlag.NOUSER), p.Output);
        }
    }

    [Fact]
    public void oneTapRegistersAGuestAndAReturningPlayerGoesStraightToTheHall()
    {
        using (World world = new World())
        {
            Player p = boot(world, newSet: true);
            enterHallAsNewPlayer(p);
            // A new-set guest's prefs hold a GUID-shaped id: 8 hex digits, a dash, 4 hex digits, a
            // dash.
            Assert.Matches("[0-9a-f]{8}-[0-9a-f]{4}-", File.ReadAllText(Path.Combine(p.home, "persistent", "playerprefs.txt")));
            p.Dispose();

            p = boot(world, newSet: true);
            p.Send("click btn_login");
            arrive(p, "hall");
            // Output belongs to the new player only, so this proves the second run never showed
            // chooseRole.
            Assert.DoesNotContain("scene: chooseRole", p.Output);
        }
    }

    [Fact]
    public void aRoleIsBrowsedNamedAndCreated()
    {
        using (World world = new World())
        {
            Player p = boot(world);
            quickRegist(p);
            p.Send("click girl");
            // Each role's description label must match the server's role config for that role.
            Assert.True(p.WaitFor("label_roleDes: " + world.server.getRoleConfig("girl").RoleDes), p.Output);
            p.Send("click boy");
            Assert.True(p.WaitFor("label_roleDes: " + world.server.getRoleConfig("boy").RoleDes), p.Output);
            p.Send("click btn_createRole");
            // Creating with an empty name is refused before any name is set.
            Assert.True(p.WaitFor("label_title: " + Flag.nameIsWrong), p.Output);
            p.Send("click btn_random");
            // The random name is read from the UI line: it is the text between the first pair of
            // quotes.
            string name = p.Ui().First(l => l.Contains("innput_name input")).Split('"')[1];
            p.Send("click btn_createRole");
            Assert.NotNull(p.UiLine("roleChannel/btn_chooseRole button enabled"));
            // Boy was the last role clicked, so the new role is stored under "boy" in the account
            // found by that name.
            Assert.Equal(name, world.server.getAccountByName(name).info.Dic_allRolesInfo["boy"].Name);
        }
    }

    [Fact]
    public void aTakenRoleNameIsRefused()
    {
        using (World world = new World())
        {
            Player p = boot(world);
            quickRegist(p);
            p.Send("click boy");
            p.Send("input innput_name 小明明");
            p.Send("click btn_createRole");
            Assert.NotNull(p.UiLine("roleChannel/btn_chooseRole button enabled"));
            p.Send("click btn_chooseRole");
            p.Send("click girl");
            p.Send("input innput_name 小明明");
            p.Send("click btn_createRole");
            // The name is already taken by the same account's boy role, and that is refused too.
            Assert.True(p.WaitFor("label_title: " + MSGFlag.NAMEHASEXIST), p.Output);
        }
    }

    [Fact]
    public void theChannelsShowTheirLoadAndOneLeadsIntoTheHall()
    {
        using (World world = new World())
        {
            // p1 uses the new set and goes into the hall, so one channel has a player in it when
            // p2, in the old set, reaches the channel list.
            Player p1 = world.Player("p1", newSet: true), p2 = world.Player("p2");
            arrive(p1, "login", 60);
            enterHallAsNewPlayer(p1);
            arrive(p2, "login", 60);
            quickRegist(p2);
            p2.Send("click boy");
            p2.Send("click btn_random");
            p2.Send("click btn_createRole");
            Assert.NotNull(p2.UiLine("roleChannel/btn_chooseRole button enabled"));
            List<string> ui = p2.Ui();
            // Exactly one bright star in the list, and it comes before the name of the server's
            // second channel.
            Assert.Single(ui, l => l.EndsWith("sprite star_bright"));
            Assert.True(ui.FindIndex(l => l.EndsWith("sprite star_bright")) < ui.FindIndex(l => l.EndsWith("channelName label \"" + world.server.channels()[1].Name + "\"")));
            // Clicks the first channel(Clone) in the list.
            p2.Send("click channel(Clone)");
            arrive(p2, "hall");
        }
    }

    [Fact]
    public void aNewPlayerNamesItselfAndEntersTheHall()
    {
        using (World world = new World())
        {
            Player p = boot(world, newSet: true);
            p.Send("click btn_login");
            arrive(p, "chooseRole");
            p.Send("click btn_enterhall");
            // Entering the hall before any name is set is refused with pleaseSetName.
            Assert.True(p.WaitFor("label_title: " + Flag.pleaseSetName), p.Output);
            p.Send("input input_changeName admin1");
            p.Send("click btn_enterhall");
            // admin1 is refused by the name rule.
            Assert.True(p.WaitFor("label_title: " + Flag.nameIsWrong), p.Output);
            p.Send("click btn_next");
            // btn_next switches the shown role to girl, and that is the role saved in the end.
            Assert.True(p.WaitFor("label_roleDes: " + world.server.getRoleConfig("girl").RoleDes), p.Output);
            p.Send("input input_changeName 小红红");
            p.Send("click btn_enterhall");
            arrive(p, "hall");
            Assert.Equal("girl", world.server.getAccountByName("小红红").info.RoleID);
        }
    }
}
