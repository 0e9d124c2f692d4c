/*
 * Drives the menu scenes through click commands: the main menu (scene 0), level select (scene 1)
 * and the upgrade shop (scene 2). Tests check which scene loaded by finding an object only that
 * scene has. They read PlayerPrefs and DataHolder for progress and money.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuButtonsLoadTheirScenesQuitAndBringTheirPanelToTheFront()
    {
        Host.Load(0);
        // Level1 and Damage exist only after the level-select and shop scenes load, so each button
        // is checked from a fresh main menu.
        Play("click Main LevelSelect");
        Assert.NotNull(Find("Level1"));
        Host.Load(0);
        Play("click Main Upgrades");
        Assert.NotNull(Find("Damage"));
        Host.Load(0);
        Play("click Credits GoToFront");
        var canvas = Find("Canvas").transform;
        // GoToFront moves Credits to the canvas's last child, which is drawn in front.
        Assert.Equal(new[] { "Main", "BackPanel", "Credits" }, new[] { 0, 1, 2 }.Select(i => canvas.GetChild(i).gameObject.name));
        Play("click Main Exit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void LevelSelectUnlocksUpToTheHighestLevelAndLoadsOnlyUnlockedOnes()
    {
        Host.Load(1);
        Play("wait 0.1");
        // With prefs cleared, the scene sets HighestLevel to 1 within 0.1 s, so Level1 shows green
        // and Level2 grey.
        Assert.Equal(1, PlayerPrefs.GetInt("HighestLevel"));
        Assert.Equal(new Color(0.2f, 0.8f, 0.2f), Get<Image>("Level1").color);
        Assert.Equal(new Color(0.4f, 0.4f, 0.4f), Get<Image>("Level2").color);
        // The locked Level2 loads nothing and leaves CurrentLevel at 0. Level1 loads its level and
        // sets CurrentLevel to 1.
        Play("click Level2 LoadLevel");
        Assert.NotNull(Find("Level2"));
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentLevel"));
        Play("click Level1 LoadLevel");
        Assert.Null(Find("Level1"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
    }

    [Fact]
    public void UpgradeShopSellsWithEnoughMoneyAndUnlocksAfterThePrerequisite()
    {
        // The test starts with 25. Damage2 stays locked and a click on it costs nothing. Damage
        // costs 10, raises the multiplier to 1.2 and unlocks Damage2's icon. Damage2 at 20 is
        // refused with 15 and bought with exactly 20, giving 1.4 and 0 left.
        DataHolder.money = 25;
        Host.Load(2);
        Play("wait 0.1", "click Damage2 click");
        Assert.Equal("Lock", Get<Image>("Damage2").sprite.name);
        Assert.Equal(25, DataHolder.money);
        Play("click Damage click", "wait 0.1");
        Assert.Null(Find("Damage"));
        Assert.Equal(1.2f, DataHolder.gunDamageMult, 3);
        Assert.Equal("$15", Text("Money"));
        Assert.Equal("Damage2Icon", Get<Image>("Damage2").sprite.name);
        Play("click Damage2 click");
        Assert.Equal(15, DataHolder.money);
        DataHolder.money = 20;
        Play("click Damage2 click");
        Assert.Equal(1.4f, DataHolder.gunDamageMult, 3);
        Assert.Equal(0, DataHolder.money);
    }
}
