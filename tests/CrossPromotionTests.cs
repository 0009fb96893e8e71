/*
 * Serves cross-promotion data from a temporary folder and checks that the game-over panel appears
 * only when the list parses and its icon exists.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

// RefDirect's branches on what the server gives.
public class CrossPromotionTests : Play
{
    const string Entry = "{ \"android\": \"market://details?id=com.example.one\", \"ios\": \"x\", \"icon\": \"one.png\" }";

    static string Server(string list, bool icon)
    {
        var folder = Directory.CreateTempSubdirectory().FullName;
        if (list != null) File.WriteAllText(Path.Combine(folder, "list.json"), list);
        if (icon) File.WriteAllBytes(Path.Combine(Directory.CreateDirectory(Path.Combine(folder, "icons")).FullName, "one.png"), new byte[] { 1 });
        // The URL ends in a slash, like the default one Program builds.
        return new Uri(folder + "/").AbsoluteUri;
    }

    [Theory]
    [InlineData(null, true, "www error")]
    [InlineData("<html>not found</html>", true, "at RefDirect.ParseJson")]
    [InlineData("[" + Entry + "]", false, "SuccessLoad = false")]
    public void A_missing_or_bad_list_or_icon_leaves_the_panel_hidden(string list, bool icon, string logged)
    {
        Start(Server(list, icon));
        Run("send MenuController BtnGameOver", "frames 1");
        Assert.Contains(logged, Output);
        Assert.False(Get("Ref_btns").activeSelf);
    }

    [Fact]
    public void A_list_of_one_shows_one_button()
    {
        Start(Server("[" + Entry + "]", true));
        Run("send MenuController BtnGameOver", "frames 1", "send music OpenUrl 0");
        Assert.True(Get("Ref_btns").activeSelf);
        // One entry fills only the first of the two buttons.
        Assert.Equal(new[] { true, false }, Get<RefDirect>("music").ButtonsImage.Select(b => b.activeSelf));
        Assert.Contains("OpenURL market://details?id=com.example.one", Output);
    }
}
