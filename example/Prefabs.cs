/*
 * Registers with Player a factory for every prefab path that the scripts pass to Resources.Load.
 * These include "Role/" plus a hero name, which DrawCard reads, and the skill names that the
 * heroes instantiate. Each factory builds its object fresh through the Make helpers and sets the
 * fields the editor would set: attack and rarity for heroes, movement, range and hit rules for
 * skills, and the child layout that other scripts reach by index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Make;

/// <summary>
/// The prefabs that the scripts load through Resources, with the values the editor would have set.
/// </summary>
public static class Prefabs
{
    public static void Register()
    {
        Hero<GuoJing>("郭靖", 100, 1);
        Hero<HuangRong>("黄蓉", 100, 1);
        Hero<LingHuChong>("令狐冲", 100, 1);
        Hero<DuanYu>("段誉", 100, 1);
        Hero<WangYuYan>("王语嫣", 100, 1);
        Hero<XiaoLongNv>("小龙女", 100, 1);
        Hero<ZhangWuJi>("张无忌", 100, 1);
        // DrawCard turns rarity into a price of level x 300 - 100, so rare 1 costs 200 gold, rare
        // 2 costs 500 and rare 3 costs 800.
        Hero<QiaoFeng>("乔峰", 150, 2);
        Hero<RenYingYing>("任盈盈", 150, 2);
        Hero<XuZhu>("虚竹", 150, 2);
        Hero<YangGuo>("杨过", 150, 2);
        Hero<ZhouZhiRuo>("周芷若", 150, 2);
        Hero<HuangShang>("黄裳", 200, 3);
        Hero<ZhangSanFeng>("张三丰", 200, 3);
        Hero<DuGuQiuBai>("独孤求败", 200, 3);

        foreach (string name in new[] { "Monster1", "Monster2", "Monster3", "Monster4", "EliteMonster", "Boss" })
        {
            // The foreach variable is fresh on each pass, so each factory builds its own monster,
            // and "Monster/Boss" builds "Boss".
            Player.RegisterPrefab("Monster/" + name, () => Monster(name));
        }
        Player.RegisterPrefab("宝箱", () =>
        {
            GameObject box = new GameObject("宝箱", typeof(Box));
            // The 0.8 cube centred at y = 0.4 spans y = 0 to 0.8.
            Box(box, new Vector3(0, 0.4f, 0), new Vector3(0.8f, 0.8f, 0.8f));
            return box;
        });

        //    name             speed radius life hit slow slowtime kill highlight
        Skill("落英神剑掌Skill", 6, 0.6f, 1.5f, 0, 1, 0, 0, false);
        Skill("打狗棒法Skill", 4, 1, 1, 0, 1, 0, 0, false);
        Skill("降龙十八掌Skill", 5, 0.6f, 2, 0, 1, 0, 0, true);
        Skill("华山剑法Skill", 0, 1, 0.5f, 0, 1, 0, 0, false);
        Skill("段誉Skill", 8, 0.5f, 1, 0, 1, 0, 0, true);
        Skill("幻陇天魔手Skill", 0, 1.5f, 0.5f, 0, 1, 0, 0, false);
        Skill("独孤求败Skill", 0, 1.5f, 0.5f, 0, 1, 0, 0, false);
        // Skill.Hit cuts each monster this skill hits to 0.7 of its speed for 2 s, through
        // MasterMove.SetSpeedCut.
        Skill("杨过Skill", 0, 1.5f, 0.5f, 0, 0.7f, 2, 0, false);
        // A hit time of 1 clears the skill's list of hit monsters every second, so a monster that
        // stays inside over the 4 s life can be hit about four times; with 0, each monster is hit
        // once.
        Skill("虚竹Skill", 0, 1.5f, 4, 1, 1, 0, 0, false);
        Skill("玉女剑法Skill", 0, 1.5f, 0.5f, 0, 1, 0, 0, false);
        Skill("乾坤大挪移Skill", 0, 1, 0.5f, 0, 1, 0, 0, false);
        Skill("太极拳Skill", 0, 1, 0.5f, 0, 1, 0, 0, false);
        Skill("太极剑Skill", 0, 1.5f, 0.5f, 0, 1, 0, 0, false);
        Skill("峨眉剑法Skill", 0, 1.5f, 0.5f, 0, 1, 0, 0, false);
        Skill("九阴白骨抓Skill", 0, 1, 0.5f, 0, 1, 0, 0.1f, false);
        // Skill.Hit kills any monster whose current HP is below this fraction of its max. At 15%,
        // a 1000 HP monster at 149 HP takes its remaining 149 as damage.
        Skill("九阴神爪Skill", 0, 1, 0.5f, 0, 1, 0, 0.15f, false);
        Skill("真武七截阵Skill", 0, 3, 8, 1, 1, 0, 0, false);
        // 指点Skill is built from a ZhiDian component alone and has none of the Skill fields.
        Player.RegisterPrefab("指点Skill", () => new GameObject("指点Skill", typeof(ZhiDian)));

        // Both entries put the icon at child 0 and the label at child 1.
        Player.RegisterPrefab("Info", () => Entry("Info"));
        Player.RegisterPrefab("EquipInfo", () => Entry("EquipInfo"));
        Player.RegisterPrefab("DPSData", () => new GameObject("DPSData", typeof(RectTransform), typeof(Text)));
    }

    // Root tagged "role" with a collider; child 0 the model, child 1 the placement marker, the five
    // stars (the first shown), then the confirm and the cancel button.
    static void Hero<T>(string name, int atk, int rare) where T : Role
    {
        Player.RegisterPrefab("Role/" + name, () =>
        {
            GameObject go = new GameObject(name, typeof(T));
            go.tag = "role";
            Box(go, new Vector3(0, 0.5f, 0), Vector3.one);
            T role = go.GetComponent<T>();
            role.ATK = atk;
            role.Rare = rare;
            Obj("Model", go.transform, typeof(Animator));
            Obj("Marker", go.transform);
            Transform stars = Obj("Stars", go.transform).transform;
            role.LevelImage = new GameObject[5];
            for (int i = 0; i < 5; i++)
            {
                role.LevelImage[i] = Obj("Star" + i, stars, typeof(RectTransform), typeof(Image));
                // Only the first star starts shown, and LevelImage holds all five in order.
                role.LevelImage[i].SetActive(i == 0);
            }
            Btn("SureBtn", go.transform);
            Btn("CancelBtn", go.transform);
            return go;
        });
    }

    static GameObject Monster(string name)
    {
        GameObject go = new GameObject(name, typeof(MasterHealth), typeof(MasterMove));
        Box(go, new Vector3(0, 0.5f, 0), new Vector3(0.8f, 1, 0.8f));
        Obj("Model", go.transform, typeof(Animator));
        Slider hp = Obj("HP", go.transform, typeof(RectTransform), typeof(Slider)).GetComponent<Slider>();
        // fillRect points the slider at the Fill image, which the slider then sizes by its value.
        hp.fillRect = (RectTransform)Img("Fill", hp.transform).transform;
        return go;
    }

    static void Skill(string name, float speed, float radius, float life, float hitTime, float slowSpeed, float slowTime, float killHP, bool highlight)
    {
        Player.RegisterPrefab(name, () =>
        {
            GameObject go = new GameObject(name, typeof(Skill));
            Skill skill = go.GetComponent<Skill>();
            skill.Speed = speed;
            skill.Radius = radius;
            skill.LifeTime = life;
            skill.HitTime = hitTime;
            skill.SlowSpeed = slowSpeed;
            skill.SlowTime = slowTime;
            skill.KillHP = killHP;
            if (highlight)
            {
                go.AddComponent<HighlightableObject>();
            }
            return go;
        });
    }

    static GameObject Entry(string name)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        Img("Icon", go.transform);
        Label("Text", go.transform);
        return go;
    }
}
