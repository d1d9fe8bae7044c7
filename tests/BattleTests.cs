/*
 * Runs the battle scene end to end. Each test enters a stage through Fresh.Battle, drives it with
 * the example's commands through Play, and reads the HUD by label name through Label and Shown.
 * Some tests set GM.Level directly, or call GM members such as GameStart, ChangeGameHP and
 * ChangeMoney, to reach a wave or state without playing up to it. The assertions check label text,
 * Time.timeScale, monster positions and the save file at SavePath.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : Fresh
{
    /// <summary>
    /// The monster at index 0 of GM.Masters, read again on each use, so it follows the list as
    /// monsters are removed.
    /// </summary>
    MasterHealth First => GM.Masters[0].GetComponent<MasterHealth>();

    // A hero of the prefab, to credit a hit to.
    Role AnyHero() => Object.Instantiate(Resources.Load<GameObject>("Role/郭靖")).GetComponent<Role>();

    [Fact]
    public void AWaveWalksThePathLeaksPaysAndCountsDown()
    {
        Battle();
        Play("click WaveBtn", "wait 1");
        Assert.False(Shown("WaveBtn"));
        Assert.StartsWith("波数：1", Label("_GameHPInfo"));
        float x = GM.Masters[0].transform.position.x;
        Play("wait 1");
        Assert.True(GM.Masters[0].transform.position.x > x);

        // The pattern accepts any count from 40 to 49, so the check does not depend on exactly how
        // many monsters have leaked by then.
        Play("wait 28");
        Assert.Matches("可漏怪：4[0-9]$", Label("_GameHPInfo"));
        Play("wait 8");
        Assert.Equal("通关奖励：120金币，12砖石。", Label("_TipInfo"));
        // No hero is placed, so nothing is killed: 500 starting gold plus the 120 reward gives
        // 620.
        Assert.Equal("620", Label("_MoneyInfo"));
        Assert.Equal("下波倒计时：10秒", Label("_TimeInfo"));
        Play("wait 10");
        Assert.StartsWith("波数：2", Label("_GameHPInfo"));

        // 25 monsters a wave: two waves leaked whole end the game.
        Play("wait 70");
        Assert.EndsWith("可漏怪：<color=red>0</color>", Label("_GameHPInfo"));
        Assert.Equal("游戏结束", Label("_SetText"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Shown("_GoOnBtn"));
    }

    [Fact]
    public void EveryFifthWaveIsTenElitesAndTheLastIsTheBossWhoseClearIsSaved()
    {
        Battle();
        Play("wait 0.02");
        // Level 4 before the click makes the wave that starts the fifth, in the same way that
        // Level 29 with GameStart below gives the boss.
        GM.Level = 4;
        Play("click WaveBtn", "wait 50.1");
        Assert.Equal("通关奖励：200金币，20砖石。", Label("_TipInfo"));
        // Five elites, spawned 5 s apart, have leaked for 5 HP each, and five still walk.
        Assert.EndsWith("可漏怪：25", Label("_GameHPInfo"));
        Assert.Equal(5, GM.Masters.Count);
        Assert.All(GM.Masters, m => Assert.Equal("EliteMonster", m.name));

        GM.Level = 29;
        GM.GameStart();
        Play("wait 0.02");
        GameObject boss = GM.Masters.Last();
        Assert.Equal("Boss", boss.name);
        // A million true damage kills the boss in one hit, which ends the stage as cleared.
        boss.GetComponent<MasterHealth>().SetHP(AnyHero(), 1000000, true);
        Play("wait 0.02");
        Assert.Equal("恭喜通关！", Label("_SetText"));
        Assert.False(Shown("_GoOnBtn"));
        // Clearing the boss writes a save that records stage 1 as cleared and stage 2 as not.
        Assert.StartsWith("[Level1,1][Level2,0]", File.ReadAllText(SavePath));
    }

    [Fact]
    public void TheWaveBeforeTheBossCountsDown20Seconds()
    {
        Battle();
        Play("wait 0.02");
        GM.Level = 28;
        // Timed so the previous wave has finished and the countdown before the boss is on screen.
        Play("click WaveBtn", "wait 38");
        Assert.Equal("最终BOSS倒计时：20秒", Label("_TimeInfo"));
        Play("wait 20");
        Assert.Equal("Boss", GM.Masters.Last().name);
    }

    [Fact]
    public void TheHudShowsGoldGemsPopulationBountyAndTips()
    {
        Battle();
        Play("wait 0.02");
        Assert.Equal("500", Label("_MoneyInfo"));
        Assert.Equal("30", Label("_MasonryInfo"));
        Assert.Equal("0/4", Label("_PeopleInfo"));

        Play("click WaveBtn", "wait 5.1");
        Assert.Equal("31", Label("_MasonryInfo"));

        MasterHealth m = First;
        int bounty = m.Money;
        m.SetHP(AnyHero(), 100000, true);
        // A second hit in the same frame finds it dead: no second bounty.
        m.SetHP(AnyHero(), 100000, true);
        // The gold gained is allowed to differ from the monster's bounty by up to 5 either way.
        int gold = int.Parse(Label("_MoneyInfo")) - 500;
        Assert.InRange(gold, bounty - 5, bounty + 5);

        Assert.False(GM.ChangeMoney(100000));
        Assert.Equal("金币不足100000", Label("_TipInfo"));
        Play("key N K");
        Assert.Equal((100499 + gold).ToString(), Label("_MoneyInfo"));
        Assert.Equal("100030", Label("_MasonryInfo"));
    }

    [Fact]
    public void PauseContinueSpeedUpAndQuit()
    {
        Battle();
        Play("click WaveBtn", "wait 2", "click _SetBtn");
        Assert.Equal("暂停", Label("_SetText"));
        Vector3 at = GM.Masters[0].transform.position;
        Play("wait 2");
        // While paused, two seconds of waiting leave the monster exactly where it was.
        Assert.Equal(at, GM.Masters[0].transform.position);

        Play("click _GoOnBtn");
        Assert.False(Shown("_SetImage"));
        Assert.Equal(1, Time.timeScale);
        Play("click _SpeedUpBtn");
        Assert.Equal("X2", Label("_SpeedUpText"));
        Play("click _SetBtn", "click _GoOnBtn");
        // Pausing and continuing keeps the X2 speed rather than resetting it.
        Assert.Equal(2, Time.timeScale);
        // At X2 a frame takes two physics steps: a monster that reaches the end in the second still leaks once.
        GM.Masters[0].transform.position = new Vector3(6.97f, 0, 0);
        Play("wait 0.1");
        Assert.EndsWith("可漏怪：49", Label("_GameHPInfo"));
        Play("click _SpeedUpBtn");
        Assert.Equal("X1", Label("_SpeedUpText"));
        Assert.Equal(1, Time.timeScale);

        Play("click _SetBtn", "click _QuitBtn");
        Assert.Equal("Start", Player.CurrentScene);

        // Quitting after game over: the next battle runs at speed 1, and the menu read the save again.
        Battle(2);
        Play("wait 0.02");
        // Taking the full starting budget of 50 ends the game at once.
        GM.ChangeGameHP(50);
        Assert.Equal("游戏结束", Label("_SetText"));
        Play("click _QuitBtn");
        Assert.Equal(1, Time.timeScale);
        Battle(3);
        // The pack's 13x step is longer than a waypoint's reach: it stops on each one, so the first monster leaks.
        GM.IsPack = true;
        Play("click WaveBtn", "wait 1");
        Assert.True(GM.Masters[0].transform.position.x > -7);
        Play("wait 1.5");
        Assert.EndsWith("可漏怪：49", Label("_GameHPInfo"));
    }

    [Fact]
    public void TappingAMonsterShowsItsInfo()
    {
        Battle();
        Play("click WaveBtn", "wait 3");
        Vector3 p = GM.Masters[0].transform.position;
        // Program.Press turns this world point into a screen point from the camera's position.
        Play($"tap {p.x} {p.z}");
        Assert.Equal($"姓名：{GM.Masters[0].name}\n血量：{First.CurrentHP}/{First.MaxHP}\n护甲：{First.armor}", Label("_RoleInfo"));
        // A monster's info hides the sell button, which is meant for heroes.
        Assert.False(Shown("_SellBtn"));
    }

    [Fact]
    public void DraggingTheGroundMovesTheCameraWithinItsBounds()
    {
        Battle();
        Play("drag 0 -8 2 1");
        // Dragging by (2, 1) moves the camera by (-2, -1), opposite to the drag.
        Assert.Equal("(-2, 10, -1)", Camera.main.transform.position.ToString());
        Assert.EndsWith("\nMain Camera (-2, -1)", Run("show"));
        Play("drag 0 1.5 -3 0");
        // This drag, started at z 1.5, leaves the camera where it was.
        Assert.Equal("(-2, 10, -1)", Camera.main.transform.position.ToString());
        // Past 4 the camera stops, at most one frame's step beyond.
        Play("drag 0 -8 -20 0");
        float x = Camera.main.transform.position.x;
        Assert.InRange(x, 4, 6);
        Play("drag 0 -8 -20 0");
        // Once the camera is past the bound, another drag in the same direction leaves x
        // unchanged.
        Assert.Equal(x, Camera.main.transform.position.x);
    }
}
