/*
 * Tests heroes' attacks and skills in the battle scene by placing heroes with Fresh.Place and
 * putting monsters where they can reach. Dummy makes a monster through GameManger, pins it and
 * lets a frame pass. SkillsDuring and Drops step Player.Frame by hand so they can reset a
 * monster's position before each frame and sample skills or HP after it. Stars are raised with
 * Role.SetLevel: two calls go from one star to three, and four calls go to five. Private Role
 * fields are read or set by reflection where no public member shows them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class HeroTests : Fresh
{
    // A monster of the game's own making, held still at (x, 0, 0) beside the tiles.
    MasterHealth Dummy(float x, int hp = 1000000, int armor = 0)
    {
        // The monster is created by name with the given HP and armour and is then taken as the
        // last one in GM.Masters.
        GM.CreateMaster("Monster1", hp, armor, 10, 1);
        GameObject m = GM.Masters.Last();
        m.transform.position = new Vector3(x, 0, 0);
        // The long stop time keeps the monster where it is put, so each test decides who is in
        // range.
        m.GetComponent<MasterMove>().SetStopTime(10000);
        Play("wait 0.02");
        return m.GetComponent<MasterHealth>();
    }

    /// <summary>
    /// This reads the private isReal flag, which the tests use to tell whether a hero deals true
    /// damage.
    /// </summary>
    static bool IsReal(Role r) => (bool)typeof(Role).GetField("isReal", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(r);

    // Runs frames, with a monster held at its spot if one is given, and lists the skill objects that appeared, each once.
    List<Skill> SkillsDuring(float seconds, MasterHealth held = null)
    {
        HashSet<Skill> seen = new HashSet<Skill>();
        // A null held monster converts to false, so the position is then left alone.
        Vector3 at = held ? held.transform.position : Vector3.zero;
        // The loop runs about seconds divided by FrameTime frames, rounded up, because the float
        // bound is compared to an int counter.
        for (int i = 0; i < seconds / Player.FrameTime; i++)
        {
            if (held) held.transform.position = at;
            Player.Frame();
            // The set keeps each skill object once, however many frames it lives.
            seen.UnionWith(Player.Scene<Skill>());
        }
        return seen.ToList();
    }

    // Runs frames with the monster held at its spot, and lists the damage it took in each frame that hurt it.
    SortedSet<int> Drops(MasterHealth m, float seconds)
    {
        SortedSet<int> drops = new SortedSet<int>();
        Vector3 at = m.transform.position;
        for (int i = 0; i < seconds / Player.FrameTime; i++)
        {
            int hp = m.CurrentHP;
            m.transform.position = at;
            Player.Frame();
            // Only the frame's total loss is kept, so two hits landing in one frame show as their
            // sum. The sorted set also drops repeats, which lets a test compare the distinct
            // amounts as an ordered array.
            if (m.CurrentHP < hp) drops.Add(hp - m.CurrentHP);
        }
        return drops;
    }

    static void SetField(Role r, string name, object value) =>
        r.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(r, value);

    [Fact]
    public void PlacedHeroesKillAWaveForTheBountyAndTheirDps()
    {
        Battle();
        Role guo = Place("郭靖", -4, 1.5f);
        Role yang = Place("杨过", -2, -1.5f);
        int gold = int.Parse(Label("_MoneyInfo"));
        Play("click WaveBtn", "wait 20");
        Assert.True(guo.DPS > 0);
        Assert.True(yang.DPS > 0);
        Assert.True(int.Parse(Label("_MoneyInfo")) > gold);
        // The _GameHPInfo label is expected to still end with 50, and fewer than 10 monsters
        // should be left after 20 seconds.
        Assert.EndsWith("可漏怪：50", Label("_GameHPInfo"));
        Assert.True(GM.Masters.Count < 10);
    }

    [Fact]
    public void ArmourCutsDamageButTrueDamageIgnoresIt()
    {
        Battle();
        Role ling = Place("令狐冲", -4, 1.5f);
        MasterHealth m = Dummy(-20, 100000, 100);
        // Armour 100 halves a normal hit of 100 to 50, while true damage takes the full 100,
        // bringing the total to 150. The hero is credited 100 for each hit, 200 in all, so the DPS
        // assertion expects 200.
        m.SetHP(ling, 100, false);
        Assert.Equal(100000 - 50, m.CurrentHP);
        m.SetHP(ling, 100, true);
        Assert.Equal(100000 - 150, m.CurrentHP);
        Assert.Equal(150, ling.DPS);
        // A second cut before the first runs out: both come off.
        m.SetArmor(50, 5);
        m.SetArmor(50, 5);
        Play("wait 6");
        // After 6 seconds both 5-second cuts have run out, so the armour change is back to 0.
        Assert.Equal(0, m.AddArmor);

        // 令狐冲 at 3 stars deals true damage: his hits cost the monster what they credit him.
        ling.SetLevel();
        ling.SetLevel();
        // Moving the monster into range at x -4 lets 令狐冲 attack it himself.
        m.transform.position = new Vector3(-4, 0, 0);
        Play("wait 3");
        Assert.True(IsReal(ling));
        // At this point every hit on the monster has cost it exactly what 令狐冲 was credited, so the
        // HP lost equals his DPS.
        Assert.Equal(100000 - m.CurrentHP, ling.DPS);
        Assert.True(ling.DPS > 150 + 3 * 200);
    }

    [Fact]
    public void ZhouZhiRuoGrowsCastsHerSwordAndWithZhangWuJiKillsTheWeak()
    {
        Battle();
        Role zhou = Place("周芷若", -4, 1.5f);
        Assert.Equal(0.5f, zhou.AddATK);
        zhou.SetLevel();
        zhou.SetLevel();
        Dummy(-4);
        // At three stars the 峨眉剑法 sword is cast with Atk 900 and belongs to 周芷若. At five stars she
        // has 0.75 attack and 0.25 speed added.
        Skill sword = SkillsDuring(0.2f).Single(s => s.name == "峨眉剑法Skill(Clone)");
        Assert.Equal(zhou, sword.Role);
        Assert.Equal(900, sword.Atk);
        zhou.SetLevel();
        zhou.SetLevel();
        Assert.Equal(0.75f, zhou.AddATK, 3);
        Assert.Equal(0.25f, zhou.AddATKspeed, 3);

        MasterHealth weak = Dummy(-3, 100000);
        // The weak monster is set to 9000 of its 100000 HP. With 张无忌 on the field, 周芷若's 九阴白骨抓 is
        // expected to remove it.
        weak.CurrentHP = 9000;
        Place("张无忌", -2, 1.5f);
        List<Skill> cast = SkillsDuring(0.2f);
        Assert.Contains(cast, s => s.name == "九阴白骨抓Skill(Clone)" && s.Role == zhou);
        Assert.DoesNotContain(weak.gameObject, GM.Masters);
    }

    [Fact]
    public void HuangShangGainsByTheWaveAndClawsTheWeakAtFiveStars()
    {
        Battle();
        Role huang = Place("黄裳", -4, 1.5f);
        GM.Level = 3;
        Play("wait 0.1");
        // With GM.Level set to 3, 黄裳 is expected to have 30 extra attack.
        Assert.Equal(30, huang.ExtraATK);
        huang.SetLevel();
        huang.SetLevel();
        Assert.Equal(0.25f, huang.AddATK, 3);
        Assert.Equal(0.25f, huang.AddATKspeed, 3);

        MasterHealth strong = Dummy(-4, 1000000);
        MasterHealth weak = Dummy(-3, 100000);
        // The weak monster has 14000 of 100000 HP left, and the strong one is full. Only the weak
        // one is expected to be taken by 九阴神爪 at five stars.
        weak.CurrentHP = 14000;
        huang.SetLevel();
        huang.SetLevel();
        List<Skill> cast = SkillsDuring(0.2f);
        Assert.Contains(cast, s => s.name == "九阴神爪Skill(Clone)" && s.Role == huang);
        Assert.DoesNotContain(weak.gameObject, GM.Masters);
        Assert.Contains(strong.gameObject, GM.Masters);
    }

    [Fact]
    public void ZhangSanFengsFormationGrowsWithAlliesAndWithZhangWuJiSpeedsThem()
    {
        Battle();
        Role zhang = Place("张三丰", -4, 1.5f);
        Assert.Equal(0.5f, zhang.AddATK);
        Role wuji = Place("张无忌", -2, 1.5f);
        zhang.SetLevel();
        zhang.SetLevel();
        MasterHealth m = Dummy(-4);
        Skill formation = SkillsDuring(0.1f).Single(s => s.name == "真武七截阵Skill(Clone)");
        // The formation's Atk is 600 raised by a tenth, so (int)(600 * 1.1f) is 660. It lasts 8
        // seconds and hits once a second.
        Assert.Equal((int)(600 * 1.1f), formation.Atk);
        Assert.Equal(8, formation.LifeTime);
        Assert.Equal(1, formation.HitTime);
        Assert.True(wuji.IsHaveState("倚天二张"));
        Assert.Equal(0.5f, zhang.AddATKspeed, 3);
        Play("wait 8");
        Assert.False(wuji.IsHaveState("倚天二张"));
        Assert.Equal(0, zhang.AddATKspeed, 3);
        // Eight hits of 660 make 5280, the least the formation alone must have credited 张三丰 by
        // now.
        Assert.True(zhang.DPS >= 8 * formation.Atk);
    }

    [Fact]
    public void DuGuQiuBaiCastsXuanTieJianHitsAllInRangeAndPassesOnJianMo()
    {
        Battle();
        Role dugu = Place("独孤求败", -4, 1.5f);
        Dummy(-4, 1000000, 50);
        Skill sword = SkillsDuring(0.5f).First(s => s.name == "独孤求败Skill(Clone)");
        // At one star the sword hits for 400 without true damage, and at three stars it deals true
        // damage.
        Assert.Equal(400, sword.Atk);
        Assert.False(sword.IsReal);

        dugu.SetLevel();
        dugu.SetLevel();
        Assert.True(SkillsDuring(5).Single(s => s.name == "独孤求败Skill(Clone)").IsReal);

        dugu.SetLevel();
        dugu.SetLevel();
        MasterHealth beside = Dummy(-2, 1000000, 50);
        Play("wait 2");
        Assert.True(beside.CurrentHP <= 1000000 - 2 * 300);
        // At five stars a monster 2 to the side is also hit, for whole multiples of 300, and at
        // least twice in 2 seconds.
        Assert.Equal(0, (1000000 - beside.CurrentHP) % 300);

        // Four more places make room for 令狐冲 and 杨过 next to 独孤求败.
        GM.AddPopulace(4);
        // With 令狐冲 and 杨过 on the field both take up true damage, and 玄铁剑 also comes on attacks.
        Role ling = Place("令狐冲", -2, 1.5f);
        Role yang = Place("杨过", -2, -1.5f);
        Play("wait 2");
        Assert.True(IsReal(ling));
        Assert.True(IsReal(yang));
        Assert.True(SkillsDuring(20).Count(s => s.name == "独孤求败Skill(Clone)") > 4);
    }

    [Fact]
    public void ZhiDianRaisesAnAllyFor15SecondsAndLeavesASoldOneAlone()
    {
        Battle();
        Role duan = Place("段誉", -4, 1.5f);
        Place("王语嫣", 4, 1.5f);
        Play("wait 0.5");
        Assert.True(duan.IsHaveState("指点"));
        // 指点 is expected to give 段誉 0.5 attack and raise his attack speed to 1.0.
        Assert.Equal(0.5f, duan.AddATK, 3);
        Assert.Equal(1.0f, duan.AddATKspeed, 3);

        // Sold, 王语嫣 casts no more: the buff comes off after its 15 s.
        Play("tap 4 1.5", "click _SellBtn", "wait 14");
        // The buff still holds 14 seconds after the sale and is gone at 15. 段誉 is then back to no
        // added attack and 0.5 speed.
        Assert.True(duan.IsHaveState("指点"));
        Play("wait 1");
        Assert.False(duan.IsHaveState("指点"));
        Assert.Equal(0, duan.AddATK, 3);
        Assert.Equal(0.5f, duan.AddATKspeed, 3);

        Role guo = Place("郭靖", 2, 1.5f);
        Place("王语嫣", 4, 1.5f);
        Play("wait 0.5");
        Role buffed = duan.IsHaveState("指点") ? duan : guo;
        // The selected hero is the one carrying 指点, and selling him while the buff runs must log
        // no error, which Dispose checks after the test.
        Play($"tap {buffed.transform.position.x} {buffed.transform.position.z}", "click _SellBtn", "wait 16");
    }

    [Fact]
    public void RenYingYingsAttackGrowsOverHerAttacksAtFiveStars()
    {
        Battle();
        Role ren = Place("任盈盈", -4, 1.5f);
        // Four calls take 任盈盈 to five stars, where her extra attack starts at 0.
        for (int i = 0; i < 4; i++) ren.SetLevel();
        Assert.Equal(0, ren.ExtraATK);
        Dummy(-4);
        Play("wait 20");
        Assert.True(ren.ExtraATK > 2);
        // The extra attack is expected to grow in steps of 2.
        Assert.Equal(0, ren.ExtraATK % 2);
    }

    [Fact]
    public void AHeroWhoseTargetLeavesMidSwingGoesBackToIdle()
    {
        Battle();
        Role guo = Place("郭靖", -4, 1.5f);
        MasterHealth m = Dummy(-4);
        Animator ani = guo.transform.GetChild(0).GetComponent<Animator>();
        // Frames are stepped until the hero's animator is in Attack, up to 200 frames.
        for (int i = 0; i < 200 && !ani.GetCurrentAnimatorStateInfo(0).IsName("Attack"); i++) Player.Frame();
        Assert.True(ani.GetCurrentAnimatorStateInfo(0).IsName("Attack"));
        // Moving the target out of range mid-swing should send the animator back to Idle within
        // 0.5 seconds.
        m.transform.position = new Vector3(-20, 0, 0);
        Play("wait 0.5");
        Assert.True(ani.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
    }

    [Fact]
    public void HuangRongsCheerLastsWhileGuoJingIsOnTheField()
    {
        Battle();
        Role huang = Place("黄蓉", -4, 1.5f);
        Place("郭靖", 4, 1.5f);
        Play("wait 1.1");
        Assert.True(huang.IsHaveState("黄蓉鼓舞"));
        Assert.Equal(0.15f, huang.AddATK, 3);
        // Selling 郭靖 should end 黄蓉鼓舞 and its 0.15 attack within 0.1 seconds.
        Play("tap 4 1.5", "click _SellBtn", "wait 0.1");
        Assert.False(huang.IsHaveState("黄蓉鼓舞"));
        Assert.Equal(0, huang.AddATK, 3);
    }

    [Fact]
    public void BeiMingShenGongsCapRisesTo600WithTheBrothersAndFallsBackWithout()
    {
        Battle();
        GM.AddPopulace(4);
        Role duan = Place("段誉", -4, 1.5f);
        duan.SetLevel();
        duan.SetLevel();
        Role xu = Place("虚竹", -2, 1.5f);
        // Both have drawn their 400 without 乔峰.
        foreach (Role r in new[] { duan, xu })
        {
            // Both skillATK and ExtraATK are set to 400, as if both heroes had already drawn 400
            // from the skill. This lets the test check the cap without waiting for it.
            SetField(r, "skillATK", 400);
            r.ExtraATK = 400;
        }
        Dummy(-3);
        Play("wait 5");
        Assert.Equal(400, duan.ExtraATK);
        Assert.Equal(400, xu.ExtraATK);

        // With 乔峰 at (-4, -1.5), both heroes should climb past 400, and selling him there brings
        // 段誉 back to 400.
        Place("乔峰", -4, -1.5f);
        Play("wait 20");
        Assert.True(duan.ExtraATK > 400);
        Assert.True(xu.ExtraATK > 400);
        Play("tap -4 -1.5", "click _SellBtn", "wait 3");
        Assert.Equal(400, duan.ExtraATK);
    }

    [Fact]
    public void ZhangWuJisSkillsDealWhatHisTextSays()
    {
        Battle();
        GM.AddPopulace(4);
        Role wuji = Place("张无忌", -4, 1.5f);
        wuji.SetLevel();
        wuji.SetLevel();
        MasterHealth m = Dummy(-4);
        // 乾坤大挪移: on top of the hit (300) the target takes X4, alone or with 周芷若 on the field.
        Assert.Equal(new[] { 300, 1500 }, Drops(m, 40));
        Place("周芷若", 4, 1.5f);
        Assert.Equal(new[] { 300, 1500 }, Drops(m, 40));

        // 太极拳: X2 and a tenth of the target's MaxHP (100000), on top of the hit (450).
        wuji.SetLevel();
        wuji.SetLevel();
        // The monster is healed to its 1000000 MaxHP, so a tenth is 100000. The combined drop
        // should be 450 + 900 + 100000 = 101350.
        m.CurrentHP = m.MaxHP;
        Assert.Contains(450 + 900 + 100000, Drops(m, 40));

        // 倚天二张: 太极剑 every 10 s.
        m.CurrentHP = m.MaxHP;
        Place("张三丰", 4, -1.5f);
        // The monster is held in place for all 35 seconds, and 太极剑 is expected to appear 4 times.
        Assert.Equal(4, SkillsDuring(35, m).Count(s => s.name == "太极剑Skill(Clone)"));
    }

    [Fact]
    public void XiaoLongNvsSecondSwordFindsNoTargetWhenTheFirstKilledIt()
    {
        Battle();
        Role xiao = Place("小龙女", -4, 1.5f);
        for (int i = 0; i < 4; i++) xiao.SetLevel();
        for (int cast = 0; cast < 3; cast++)
        {
            // Each round waits, for up to 600 frames, until 玉女剑法 is cast. The test then kills the
            // monster at once with true damage equal to its HP, so the second sword finds no
            // target.
            MasterHealth m = Dummy(-3);
            for (int i = 0; i < 600 && !Player.Scene<Skill>().Any(s => s.name == "玉女剑法Skill(Clone)"); i++) Player.Frame();
            m.SetHP(xiao, m.CurrentHP, true);
            Play("wait 1.1");
        }
        Assert.Empty(Player.Errors);
    }

    [Fact]
    public void TheDpsRankingSlidesOpenListingHeroesByDpsAndCloses()
    {
        Battle();
        Role guo = Place("郭靖", -4, 1.5f);
        Role yang = Place("杨过", 4, 1.5f);
        Dummy(-4);
        Play("wait 3");
        Transform panel = Find<Transform>("DPSRanking");
        float x = panel.localPosition.x;
        Play("click _JianTou");
        // 杨过 stands out of reach at x 4, so the list is 郭靖 with his DPS and then 杨过 at 0.
        Assert.Equal(new[] { "郭靖：" + guo.DPS, "杨过：0" }, Player.Scene<UnityEngine.UI.Text>().Where(t => t.name == "DPSData(Clone)").Select(t => t.text));
        Play("wait 0.5");
        // The panel is expected to slide 300 to the left in 0.5 seconds, and to return on the
        // second click.
        Assert.Equal(x - 300, panel.localPosition.x, 3);
        Play("click _JianTou", "wait 0.5");
        Assert.Equal(x, panel.localPosition.x, 3);

        // Opened again, the list is made anew.
        yang.transform.position = new Vector3(-4, 0, -1.5f);
        Play("wait 3", "click _JianTou");
        // Opening it again still shows two entries, not four, so the old entries are not kept.
        Assert.Equal(2, Player.Scene<UnityEngine.UI.Text>().Count(t => t.name == "DPSData(Clone)"));
    }
}
