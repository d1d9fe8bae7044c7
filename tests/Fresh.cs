using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh scene and a fresh copy of the save in a folder of its own, and
// plays through the example's scenes with the example's commands.
public abstract class Fresh : IDisposable
{
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "wuxia-" + Guid.NewGuid().ToString("N"));
    protected string SavePath => Path.Combine(Dir, "Data.txt");
    protected GameManger GM => GameManger.Instance;

    protected Fresh()
    {
        string from = Path.Combine(AppContext.BaseDirectory, "Resources");
        foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(Dir, "Resources", Path.GetRelativePath(from, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.Copy(f, to);
        }
        Application.dataPath = Dir;
        Application.persistentDataPath = Dir;
        Player.Reset();
        UnityEngine.Random.InitState(1);
    }

    protected void Save(string text) => File.WriteAllText(SavePath, text);

    // Loads the menu, then plays the commands; each must succeed.
    protected void Play(params string[] commands)
    {
        if (Player.CurrentScene == null) Program.Begin();
        foreach (string c in commands) Assert.Equal("", Run(c));
    }

    protected string Run(string command) => Program.Run(command);

    protected void Battle(int stage = 1) => Play("click _level" + stage);

    protected string Label(string name) => Player.Scene<Text>().First(t => t.name == name).text;
    protected bool Shown(string name) => Player.SceneObjects.Any(o => o.name == name && o.activeInHierarchy);
    protected T Find<T>(string name) where T : Component =>
        Player.SceneObjects.First(o => o.name == name).GetComponent<T>();

    protected CardInfo Card(int i) => Find<CardInfo>("Card" + i);
    protected GameObject[] Grids => GridBackPack.Instance.Grids;

    // Deals again until a card shows the hero, with the N+K keys paying; the card's index.
    protected int Deal(string hero)
    {
        for (int n = 0; n < 200; n++)
        {
            for (int i = 0; i < Scenes.CardCount; i++)
                if (Shown("Card" + i) && Card(i).rolename == hero) return i;
            Play("key N K", "click _DrawBtn");
        }
        throw new Xunit.Sdk.XunitException("never dealt " + hero);
    }

    // Buys the card into the backpack: the first click shows the hero, the second buys it. The slot's index.
    protected int Buy(int card)
    {
        int grid = Array.FindIndex(Grids, g => !g.activeSelf);
        Play("click Card" + card, "click Card" + card);
        return grid;
    }

    // Deals, buys and places the hero on the tile at (x, z), and confirms.
    protected Role Place(string hero, float x, float z)
    {
        int grid = Buy(Deal(hero));
        Play("click Grid" + grid, $"tap {x} {z}", "click SureBtn", "wait 0.02");
        Assert.Equal(hero + "(Clone)", GM.Role.Last().name);
        return GM.Role.Last().GetComponent<Role>();
    }

    public void Dispose()
    {
        Directory.Delete(Dir, true);
        Assert.Empty(Player.Errors);
    }
}
