/*
 * Plays the battle scene's card shop through the Fresh helpers and checks the labels, slots and
 * heroes the scene shows. Each test starts from the fixed random seed and its own copy of the
 * save, and drives the scene with Play commands that must all succeed. It then reads Text labels,
 * which objects are active and Role fields to check dealing, buying, placing, upgrading, selling
 * and moving items. Deal, Buy and Place redraw with the N and K keys paying, so a test can get a
 * named hero whatever the seed deals first.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CardTests : Fresh
{
    [Fact]
    public void TheDealerDealsAtStartAndAgainForGemsWithTheCardTips()
    {
        Battle();
        // The short wait lets the battle scene run before its cards are read.
        Play("wait 0.02");
        for (int i = 0; i < Scenes.CardCount; i++)
        {
            CardInfo card = Card(i);
            Assert.Contains(AllRoleInfo.allRoleInfo, r => r.Name == card.rolename);
            Assert.Equal(Resources.Load<GameObject>("Role/" + card.rolename).GetComponent<Role>().Rare, card.level);
            // The price follows from the hero's rarity: level 1 costs 200 and level 2 costs 500.
            Assert.Equal(card.level * 300 - 100, card.price);
            Assert.Equal(card.rolename, Label("Card" + i + "Name"));
            // The icon's sprite name is the Resources path, since the stub's Sprite.Create keeps
            // only the loaded texture's name.
            Assert.Equal("Icon/" + card.rolename, Find<Image>("Card" + i + "Icon").sprite.name);
        }

        Play("click _DrawBtn");
        // One draw is expected to leave 25.
        Assert.Equal("25", Label("_MasonryInfo"));
        GM.ChangeMasonry(25);
        // The hand is recorded after ChangeMasonry(25) and before the next draw, so the draw that
        // follows can be shown to be refused with the hand unchanged.
        string[] names = Enumerable.Range(0, Scenes.CardCount).Select(i => Card(i).rolename).ToArray();
        Play("click _DrawBtn");
        Assert.Equal("砖石不足5", Label("_TipInfo"));
        Assert.Equal(names, Enumerable.Range(0, Scenes.CardCount).Select(i => Card(i).rolename));

        // With 郭靖 on the field a card of 郭靖 shows 升星, and one of his partner 黄蓉 shows 羁绊.
        Place("郭靖", -2, 1.5f);
        // Deal first waits for a 郭靖 card, which should show the 升星 tip because he is already on
        // the field.
        int same = Deal("郭靖");
        Assert.Equal("升星", Label("Card" + same + "Tips"));
        int partner = Deal("黄蓉");
        Assert.Equal("\n羁绊", Label("Card" + partner + "Tips"));
    }

    [Fact]
    public void BuyingACardShowsTheHeroThenPaysAndFillsTheBackpack()
    {
        Battle();
        // The first click on a card only shows the hero. The test expects the info text, the
        // card's light and the game panel, and no help panel yet.
        Play("wait 0.02", "click Card0");
        CardInfo card = Card(0);
        Assert.Equal(AllRoleInfo.allRoleInfo.First(r => r.Name == card.rolename).Info, Label("_RoleInfo"));
        Assert.True(Shown("Card0Light0"));
        Assert.True(Shown("GameManger"));
        Assert.False(Shown("_HelpPanel"));

        Play("click Card0");
        // The starting money is 500, so the balance after one purchase is 500 minus that card's
        // price.
        Assert.Equal((500 - card.price).ToString(), Label("_MoneyInfo"));
        Assert.True(Shown("Grid0"));
        Assert.Equal("Icon/" + card.rolename, Find<Image>("Grid0").sprite.name);
        Assert.False(Shown("Card0"));
        // The help panel is expected after this first purchase and goes away with CloseHelpBtn.
        Assert.True(Shown("_HelpPanel"));
        Play("click CloseHelpBtn");
        Assert.False(Shown("_HelpPanel"));

        // Passing the whole shown balance is expected to leave too little for Card1, so the second
        // click is refused with the price in the tip and the card stays.
        GM.ChangeMoney(int.Parse(Label("_MoneyInfo")));
        Play("click Card1", "click Card1");
        Assert.Equal("金币不足" + Card(1).price, Label("_TipInfo"));
        Assert.True(Shown("Card1"));

        // The N and K keys pay for the rest, as in Deal, and the remaining cards fill every
        // backpack slot.
        Play("key N K");
        for (int i = 1; i < Scenes.CardCount; i++) Buy(i);
        Assert.All(Grids, g => Assert.True(g.activeSelf));
        Play("click _DrawBtn");
        string money = Label("_MoneyInfo");
        // With every slot full, a purchase from the fresh deal is refused, and both the money and
        // the card stay.
        Play("click Card0", "click Card0");
        Assert.Equal("背包已满", Label("_TipInfo"));
        Assert.Equal(money, Label("_MoneyInfo"));
        Assert.True(Shown("Card0"));
    }

    [Fact]
    public void PlacingPreviewsOnTheGroundAndConfirmsOrCancelsThenUpgrades()
    {
        Battle();
        int grid = Buy(Deal("乔峰"));
        Play("click Grid" + grid, "tap -2 1.5");
        // After the tap, the hero is a preview standing on the ground at y 0 with its first child
        // hidden, and a second tap only moves it.
        GameObject preview = Player.SceneObjects.First(o => o.name == "乔峰(Clone)");
        Assert.Equal("(-2, 0, 1.5)", preview.transform.position.ToString());
        Assert.False(preview.transform.GetChild(0).gameObject.activeSelf);
        Play("tap 2 -1.5");
        Assert.Equal("(2, 0, -1.5)", preview.transform.position.ToString());
        Play("click CancelBtn", "wait 0.02");
        // The comparison uses Unity's destroyed-object equality, so it is true once Cancel has
        // destroyed the preview.
        Assert.True(preview == null);
        Assert.True(Shown("Grid" + grid));

        Play("click Grid" + grid, "tap 2 -1.5", "click SureBtn", "wait 0.02");
        Role role = GM.Role.Single().GetComponent<Role>();
        Assert.True(role.isAttack);
        Assert.True(role.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Shown("SureBtn"));
        Assert.False(Shown("CancelBtn"));
        // 乔峰 takes 2 of the 4 places, and confirming also writes FirstGame true at the end of the
        // save file.
        Assert.Equal("2/4", Label("_PeopleInfo"));
        Assert.False(Shown("Grid" + grid));
        Assert.Equal(0, GridBackPack.Instance.number);
        Assert.EndsWith("[FirstGame,true]", File.ReadAllText(SavePath));

        // A card of the same name, played onto the placed hero, raises it a star.
        grid = Buy(Deal("乔峰"));
        Play("click Grid" + grid, "tap 2 -1.5");
        // Two stars raise ATK to 225.
        Assert.Equal(2, role.Level);
        Assert.Equal(225, role.ATK);
        Assert.True(role.LevelImage[1].activeSelf);
        Assert.False(Shown("Grid" + grid));

        // Population 4: another 2-star hero fits, a third does not.
        Place("虚竹", -2, 1.5f);
        Assert.Equal("4/4", Label("_PeopleInfo"));
        grid = Buy(Deal("杨过"));
        Play("click Grid" + grid, "tap 0 1.5", "click SureBtn", "wait 0.02");
        // 虚竹 takes the other 2 places, so 杨过 is refused for lack of population and his slot keeps
        // the card.
        Assert.Equal("人口不足2", Label("_TipInfo"));
        Assert.Equal(2, GM.Role.Count);
        Assert.True(Shown("Grid" + grid));
    }

    [Fact]
    public void TheHeroPanelShowsItsStatsAndSellingRefundsAndDropsTheItem()
    {
        // Level1 cleared 10 times raises the population to 5 before the label is first written.
        Save("[Level1,10][Level2,0][Level3,10][Level4,0][Level5,0][Level1Full,false][Level2Full,false][Level3Full,false][Level4Full,false][FirstGame,true]");
        Battle();
        Play("wait 0.02");
        Assert.Equal("0/5", Label("_PeopleInfo"));
        Role role = Place("任盈盈", -2, 1.5f);
        // Tapping the placed hero selects him, and the test expects his stats at the head of the
        // info text and the sell button shown.
        Play("tap -2 1.5");
        Assert.StartsWith("姓名：任盈盈\n攻击：150\n攻速：1下/每秒\n<color=blue>日月光华功：</color>", Label("_RoleInfo"));
        Assert.True(Shown("_SellBtn"));

        Box chest = Player.Scene<Box>().Single();
        Vector3 p = chest.transform.position;
        // Tapping the chest fills Grid0 with an item, and that slot's item is then put on the hero
        // at (-2, 1.5).
        Play($"tap {p.x} {p.z}", "click Grid0", "tap -2 1.5");
        string item = role.Equip.Name;
        Assert.NotEqual("", item);

        string money = Label("_MoneyInfo");
        Play("tap -2 1.5", "click _SellBtn", "wait 0.02");
        // Selling is expected to refund 400, free the places and destroy the hero, and the item he
        // carried comes back as a single chest.
        Assert.Equal(int.Parse(money) + 400, int.Parse(Label("_MoneyInfo")));
        Assert.Equal("0/5", Label("_PeopleInfo"));
        Assert.Empty(GM.Role);
        Assert.True(role == null);
        Assert.Single(Player.Scene<Box>());
        Assert.False(Shown("_SellBtn"));
    }

    [Fact]
    public void AnItemGoesFromTheChestToTheBackpackToAHeroAndBackToAChest()
    {
        // This save differs from the previous test's only in Level1, and a single chest is still
        // expected.
        Save("[Level1,0][Level2,0][Level3,10][Level4,0][Level5,0][Level1Full,false][Level2Full,false][Level3Full,false][Level4Full,false][FirstGame,true]");
        Battle();
        Role role = Place("郭靖", 0, 1.5f);
        int extra = role.ExtraATK;
        float speed = role.AddATKspeed;

        Box chest = Player.Scene<Box>().Single();
        Vector3 p = chest.transform.position;
        Play($"tap {p.x} {p.z}", "wait 0.02");
        Assert.Empty(Player.Scene<Box>());
        Assert.True(Shown("Grid0"));
        // The item in the slot is identified by its icon path, Icon/Equip/ plus the item's name.
        BoxInfo info = AllEquipInfo.allBoxInfo.Single(b => "Icon/Equip/" + b.Name == Find<Image>("Grid0").sprite.name);
        // The slot's item text stays, though the hero placed last was selected.
        Play("click Grid0", "wait 0.1");
        Assert.Equal(info.Info, Label("_RoleInfo"));
        Assert.False(Shown("_SellBtn"));

        Play("tap 0 1.5");
        Assert.Equal(info.Name, role.Equip.Name);
        Assert.Equal(extra + info.ATK, role.ExtraATK);
        // The attack speed is compared to 3 decimals because it is a float sum.
        Assert.Equal(speed + info.ATKspeed, role.AddATKspeed, 3);
        Assert.False(Shown("Grid0"));

        // A button named after the item opens its text, and _PutDownBtn takes the item off,
        // restores the bonus and leaves a chest again.
        Play("click " + info.Name);
        Assert.Equal(info.Info, Label("_RoleInfo"));
        Play("click _PutDownBtn", "wait 0.02");
        Assert.Equal("", role.Equip.Name);
        Assert.Equal(extra, role.ExtraATK);
        Assert.Single(Player.Scene<Box>());
    }

    [Fact]
    public void WuMuYiShuRaisesEveryHeroOnceUntilItIsPutDown()
    {
        Battle();
        Role carrier = Place("郭靖", 0, 1.5f);
        Role other = Place("段誉", 2, 1.5f);
        float before = other.AddATK;
        carrier.GetEquipment(AllEquipInfo.allBoxInfo.Single(b => b.Name == "武穆遗书"));
        // The carried 武穆遗书 should raise the other hero by 0.15 within 3 seconds, and putting it
        // down removes both the gain and the state at once.
        Play("wait 3");
        Assert.Equal(before + 0.15f, other.AddATK, 3);
        Assert.True(carrier.IsHaveState("武穆遗书"));
        carrier.PutDownEquip();
        Assert.Equal(before, other.AddATK, 3);
        Assert.False(other.IsHaveState("武穆遗书"));
    }
}
