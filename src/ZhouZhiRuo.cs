/*
 * Defines a hero whose passive bonuses are granted once per level change and whose timed skills
 * spawn prefab effects at the current target. Update runs the base logic, then ShowOnceSkill
 * compares Level with LastLevel; on a change it adds any bonus for the new level and rebuilds the
 * description through ShowRoleInfo. AutoOfSkill keeps two independent timers: one from level 3 for
 * 峨眉剑法Skill, and one for 九阴白骨抓Skill while 张无忌 is selected. Each spawned skill is given a multiple
 * of AllATK() and this role.
 */
using UnityEngine;

/// <summary>
/// Zhou Zhiruo: +50% base attack, a level-3 area sword every 5 s, +25% attack speed and attack at
/// level 5, and with 张无忌 a claw every 8 s that kills the weakened.
/// </summary>
public class ZhouZhiRuo : Role
{
    /// <summary>
    /// Starts full so the first sword comes on the first frame at level 3 or above that has a
    /// Target; the timer is reset only when it fires, so time without a target still counts.
    /// </summary>
    float timer3 = 5f;
    /// <summary>
    /// Starts full for the same reason, so the first claw comes as soon as a target exists while
    /// 张无忌 is selected.
    /// </summary>
    float timerFetter = 8f;
    int LastLevel;
    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
        ShowOnceSkill();
    }
    protected override void ShowRoleInfo()
    {
        base.ShowRoleInfo();//描述
        if (Level >= 1)
        {
            info.text += "\n<color=blue>峨眉九阳功：</color>郭襄于武学一道所学的博，与残缺版《九阳真经》相融合。基础攻击力增幅50%。";
        }
        if (Level >= 3)
        {
            info.text += "\n<color=blue>峨眉剑法：</color>飘然轻灵，虽柔亦刚。每5秒对指定范围造成攻击X2的伤害。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>峨眉剑法：飘然轻灵，虽柔亦刚。每5秒对指定范围造成攻击X2的伤害。</color>(3星解锁)";
        }
        if (Level >= 5)
        {
            info.text += "\n<color=blue>九阴真经：</color>道家武功最高境界的著作，包罗万象威力无穷。提升25%的攻击速度和攻击力。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>九阴真经：道家武功最高境界的著作，包罗万象威力无穷。提升25%的攻击速度和攻击力。</color>(5星解锁)";
        }
        if (GM.SelectFetter("张无忌"))
        {
            info.text += "\n<color=blue>相忘江湖：</color>学会速成版九阴白骨抓。每8秒对前方范围造成攻击力X3的伤害，若敌人生命低于10%则秒杀。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>相忘江湖：学会速成版九阴白骨抓。每8秒对前方范围造成攻击力X3的伤害，若敌人生命低于10%则秒杀。</color>(和张无忌同时出场解锁)";
        }
        RectTransform rect = info.GetComponent<RectTransform>();
        // Height grows with the text: 180 characters give (10 + 4) * 30 = 420.
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, (info.text.Length / 18 + 4) * 30);//设置描述框大小
    }
    protected override void ShowOnceSkill()
    {
        if (LastLevel != Level)
        {
            //峨眉九阳功
            if (Level == 1)
            {
                // Only on the frame Level changes to exactly 1; LastLevel keeps it from being
                // added again each frame.
                AddATK += 0.5f;
            }
            //九阴真经
            if (Level == 5)
            {
                AddATKspeed += 0.25f;
                // The interval is recomputed from the total speed bonus: with no other bonus, 0.25
                // gives 1 / 1.25 = 0.8 s between attacks.
                AttackInterval = 1f / (1 + AddATKspeed);
                AddATK += 0.25f;
            }
            LastLevel = Level;
            ShowRoleInfo();
        }
    }
    protected override void AutoOfSkill()
    {
        base.AutoOfSkill();
        if (Level >= 3)
        {
            timer3 += Time.deltaTime;
            if (timer3 >= 5f && Target != null)
            {
                timer3 = 0;
                LookAtTarget();
                GameObject obj = Instantiate(Resources.Load<GameObject>("峨眉剑法Skill"), Target.transform.position, Quaternion.identity);
                obj.GetComponent<Skill>().Atk = AllATK() * 2;
                obj.GetComponent<Skill>().Role = this;
            }
        }
        if (GM.SelectFetter("张无忌"))
        {
            timerFetter += Time.deltaTime;
            if (timerFetter >= 8f && Target != null)
            {
                timerFetter = 0;
                LookAtTarget();
                // 九阴白骨抓Skill kills the monsters under 10% HP within its range and hits the rest for 3x.
                GameObject obj = Instantiate(Resources.Load<GameObject>("九阴白骨抓Skill"), Target.transform.position, Quaternion.identity);
                obj.GetComponent<Skill>().Atk = AllATK() * 3;
                obj.GetComponent<Skill>().Role = this;
            }
        }
    }
    public override void Test()
    {
    }
}
