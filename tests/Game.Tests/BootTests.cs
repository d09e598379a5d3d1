/*
 * Boots a fresh client against a World and checks what the boot leaves behind: the login scene's
 * labels, the configs unpacked into the player's persistent folder, and version.txt. The update
 * tests rewrite the served android/version.xml before world.Player() is called, so the boot reads
 * the edited file. Each World lasts only for its using block.
 */
using System.IO;
using Xunit;

/// <summary>The boot: first run, version check, server list, local configs, the login scene.</summary>
public class BootTests
{
    [Fact]
    public void firstRunUnpacksAndOpensTheLoginSceneWithTheServerList()
    {
        using (World world = new World())
        {
            Player p = world.Player();
            // Sixty seconds leaves room for the first-run unpacking; if the wait fails, the
            // player's collected output becomes the assertion message.
            Assert.True(p.WaitFor("label_serverName: 本地服务器", 60), p.Output);
            Assert.True(p.WaitFor("label_account: " + Flag.registNewUser), p.Output);
            Assert.True(File.Exists(Path.Combine(p.home, "persistent", "configs", "map.xml")));
            // With no newer entry served, the player's recorded version is the 1.0 that the served
            // version.xml starts with; the update tests replace that same text.
            Assert.Equal("1.0", File.ReadAllText(Path.Combine(p.home, "persistent", "version.txt")).Trim());
        }
    }

    [Fact]
    public void aNewerVersionBringsItsFilesAndAdvancesTheVersion()
    {
        using (World world = new World())
        {
            // two versions ahead, each with a file named notice.txt, in two folders
            File.WriteAllText(Path.Combine(world.webRoot, "android", "version.xml"), File.ReadAllText(Path.Combine(world.webRoot, "android", "version.xml"))
                .Replace("<CurVersion>1.0</CurVersion>", "<CurVersion>1.1</CurVersion>")
                .Replace("<Files />", "<Files><MFiles>configs/notice.txt|0</MFiles></Files></VersionConfigModels><VersionConfigModels><CurVersion>1.2</CurVersion><Files><MFiles>notice.txt|0</MFiles></Files>"));
            // The 1.1 entry names configs/notice.txt, so that folder must exist under the web root
            // before the file is written into it.
            Directory.CreateDirectory(Path.Combine(world.webRoot, "android", "configs"));
            File.WriteAllText(Path.Combine(world.webRoot, "android", "configs", "notice.txt"), "update");
            File.WriteAllText(Path.Combine(world.webRoot, "android", "notice.txt"), "update 1.2");

            Player p = world.Player();
            Assert.True(p.WaitFor("label_account: ", 60), p.Output);
            Assert.Equal("update", File.ReadAllText(Path.Combine(p.home, "persistent", "configs", "notice.txt")));
            Assert.Equal("update 1.2", File.ReadAllText(Path.Combine(p.home, "persistent", "notice.txt")));
            // Both updates are applied, each copying its own notice.txt, and version.txt ends at
            // the last version listed, 1.2.
            Assert.Equal("1.2", File.ReadAllText(Path.Combine(p.home, "persistent", "version.txt")).Trim());
        }
    }

    [Fact]
    public void aMajorVersionAboveTheBundledOneStopsAtItsMessage()
    {
        using (World world = new World())
        {
            File.WriteAllText(Path.Combine(world.webRoot, "android", "version.xml"), File.ReadAllText(Path.Combine(world.webRoot, "android", "version.xml"))
                .Replace("<CurVersion>1.0</CurVersion>", "<CurVersion>2.0</CurVersion>"));
            Player p = world.Player();
            Assert.True(p.WaitFor("label_title: " + Flag.hasBigVersion, 60), p.Output);
            // Only five seconds here, because the title message has already been seen; the check
            // is that login never follows it.
            Assert.False(p.WaitFor("label_account: ", 5), p.Output);
        }
    }
}
