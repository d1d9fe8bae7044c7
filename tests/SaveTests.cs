using System.IO;
using Xunit;

public class SaveTests : Fresh
{
    [Fact]
    public void GameDataReadsTheSaveAndWritesItBackInOrder()
    {
        GameData.GetGameData();
        Assert.Equal("0", GameData.Dic["Level1"]);
        Assert.Equal("false", GameData.Dic["FirstGame"]);

        GameData.SetGameData("Level2", "3");
        GameData.SetGameData("NoSuchKey", "1");
        string saved = File.ReadAllText(SavePath);
        Assert.StartsWith("[Level1,0][Level2,3][Level3,0]", saved);
        Assert.EndsWith("[FirstGame,false]", saved);
        Assert.DoesNotContain("NoSuchKey", saved);

        // Loading the menu again reads the save anew.
        GameData.GetGameData();
        Assert.Equal("3", GameData.Dic["Level2"]);
    }
}
