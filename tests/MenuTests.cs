/*
 * Each test drives the menu through the base class's helpers (Save, Play, Run, Find, Label,
 * Battle), then checks the resulting game state. The tests cover stage buttons, achievement
 * colours and tips from a save string, codex entries against the hero and item tables, and the
 * save being read and written back.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Fresh
{
    [Fact]
    public void EachStageButtonLoadsTheBattleWithItsStage()
    {
        for (int stage = 1; stage <= 5; stage++)
        {
            // Reset runs on every pass so each stage's Battle starts over instead of from the
            // previous stage's scene.
            Player.Reset();
            Battle(stage);
            Assert.Equal("wuxia", Player.CurrentScene);
            Assert.Equal(stage, GameData.GameLevel);
            // The key is built from the stage number, so stage 3 reads "Level3".
            Assert.Equal("0", GameData.Dic["Level" + stage]);
        }
    }

    [Fact]
    public void AchievementsAreLitFromTheSaveAndShowTheirTip()
    {
        Save("[Level1,1][Level2,0][Level3,10][Level4,0][Level5,0][Level1Full,true][Level2Full,false][Level3Full,false][Level4Full,false][FirstGame,false]");
        Play("click Achievements", "wait 0.02");
        // For the save above, these four indices must be white; every other index from 0 to 11
        // must be black, on both the icon and its text.
        int[] lit = { 0, 2, 4, 10 };
        for (int i = 0; i < 12; i++)
        {
            Color want = lit.Contains(i) ? Color.white : Color.black;
            Assert.Equal(want, Find<Image>("Achievement" + i).color);
            Assert.Equal(want, Find<Text>("Achievement" + i + "Text").color);
        }
        Assert.Contains("Achievement0Text: 通关第一关\n", Run("show"));
        // A locked entry's line in the show output carries its colour, while the lit entry above
        // shows only its text.
        Assert.Contains("Achievement1Text: 通关第二关 RGBA(0, 0, 0, 1)\n", Run("show"));

        Play("click Achievement10", "wait 0.5");
        Assert.Equal("开局获得一个装备宝箱", Label("_TipText"));
        // Compared to 3 decimal places; the half-second wait gives the tip time to open.
        Assert.Equal(1, Find<Transform>("_Tip").localScale.x, 3);
        Assert.Contains("_TipText: 开局获得一个装备宝箱", Run("show"));
        Play("click CloseTipBtn", "wait 0.5");
        Assert.Equal(0, Find<Transform>("_Tip").localScale.x, 3);
        Assert.DoesNotContain("_TipText", Run("show"));
    }

    [Fact]
    public void TheCodexListsEveryHeroAndItemWithIconAndText()
    {
        Play("click Codex", "wait 0.02");
        Transform[] heroes = Find<Transform>("_Content").GetComponentsInChildren<Transform>().Where(t => t.name == "Info(Clone)").ToArray();
        // The sequences are compared in order, so the codex must list heroes in table order.
        Assert.Equal(AllRoleInfo.allRoleInfo.Select(r => r.Info), heroes.Select(h => h.GetComponentInChildren<Text>().text));
        Assert.All(heroes, h => Assert.NotNull(h.GetComponentInChildren<Image>().sprite));
        Transform[] items = Find<Transform>("_Content2").GetComponentsInChildren<Transform>().Where(t => t.name == "EquipInfo(Clone)").ToArray();
        Assert.Equal(AllEquipInfo.allBoxInfo.Select(b => b.Info), items.Select(i => i.GetComponentInChildren<Text>().text));
        Assert.All(items, i => Assert.NotNull(i.GetComponentInChildren<Image>().sprite));
    }

    [Fact]
    public void TheMenuLoadsTheSaveAndTheGameWritesItBack()
    {
        Save("[Level1,2][Level2,0][Level3,0][Level4,0][Level5,0][Level1Full,false][Level2Full,false][Level3Full,false][Level4Full,false][FirstGame,true]");
        Play();
        Assert.Equal("2", GameData.Dic["Level1"]);
        Assert.Equal("true", GameData.Dic["FirstGame"]);

        GameData.SetGameData("Level2", "3");
        GameData.SetGameData("NoSuchKey", "1");
        // Level2 changes in place with key order kept, and the unknown key adds nothing to the
        // file.
        Assert.Equal("[Level1,2][Level2,3][Level3,0][Level4,0][Level5,0][Level1Full,false][Level2Full,false][Level3Full,false][Level4Full,false][FirstGame,true]", File.ReadAllText(SavePath));
        // The save goes to the player's data folder; the default shipped in Resources stays as it was.
        Assert.StartsWith("[Level1,0]", File.ReadAllText(Path.Combine(Dir, "Resources", "Data.txt")));
    }
}
