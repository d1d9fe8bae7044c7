using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh scene and a fresh copy of the save in a folder of its own.
public abstract class Fresh : IDisposable
{
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "wuxia-" + Guid.NewGuid().ToString("N"));
    protected string SavePath => Path.Combine(Dir, "Resources", "Data.txt");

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
        Player.Reset();
        UnityEngine.Random.InitState(1);
    }

    protected void Save(string text) => File.WriteAllText(SavePath, text);

    public void Dispose() => Directory.Delete(Dir, true);
}
