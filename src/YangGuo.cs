/*
 * Yang Guo hero built on Role, with three timed skills in AutoOfSkill. A 10-second cycle opens a
 * 5-second burst of +50% attack speed, an area strike comes every 5 seconds, and a larger one
 * every 8. ATKOfSkill adds half-attack damage on hits during the burst and turns on isReal when
 * both sword companions are fielded. ShowRoleInfo appends the skill and companion texts.
 */
using UnityEngine;

public class YangGuo : Role
{
    /// <summary>
    /// Phase of the burst cycle: 0 to 5 is the burst and 5 to 10 the cooldown. Starting at 10 lets
    /// the first burst begin at once.
    /// </summary>
    float timer1 = 10;
    float timer3 = 5;
    float timer5 = 8;
    /// <summary>
    /// True while a burst's bonuses are applied and still waiting to be removed.
    /// </summary>
    bool ison = true;
    // Whether the running burst added 神雕侠侣's attack, so its removal takes back just that.
    bool isFetter;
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

    //技能描述
    protected override void ShowRoleInfo()
    {
        base.ShowRoleInfo();
        if (Level >= 1)
        {
            info.text += "\n<color=blue>玉女心经：</color>古墓派内功，以轻灵见长。每10秒提升自己50%攻速，并且攻击额外造成攻击一半的伤害，持续5秒。";
        }
        if (Level >= 3)
        {
            info.text += "\n<color=blue>玄铁剑：</color>使用玄铁重剑每5秒对指定范围造成攻击X2的伤害。";

        }
        else
        {
            info.text += "\n<color=#C6C6C6>玄铁剑：" + "使用玄铁重剑每5秒对指定范围造成攻击X2的伤害。" + "</color>(3星解锁)";
        }
        if (Level >= 5)
        {
            info.text += "\n<color=blue>黯然销魂掌：</color>黯然销魂者，唯别而已矣。每隔8秒对范围内敌人造成攻击力X3的伤害并降低移速30%持续2秒。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>黯然销魂掌：" + "黯然销魂者，唯别而已矣。每隔8秒对范围内敌人造成攻击力X3的伤害并降低移速30%持续2秒。" + "</color>(5星解锁)";
        }

        if (GM.SelectFetter("小龙女"))
        {
            info.text += "\n<color=blue>神雕侠侣：</color>施展玉女心经时额外提供50%攻击力。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>神雕侠侣：" + "施展玉女心经时额外提供50%攻击力。" + "</color>(和小龙女同时出场解锁)";
        }

        string[] names = { "令狐冲", "独孤求败" };
        if (GM.SelectFetter(names))
        {
            info.text += "\n<color=blue>剑魔传承：</color>使用普攻和玄铁重剑时无视敌方护甲造成真实伤害。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>剑魔传承：" + "使用普攻和玄铁重剑时无视敌方护甲造成真实伤害。" + "</color>(和令狐冲、独孤求败同时出场解锁)";
        }
        RectTransform rt = info.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, (info.text.Length / 18 + 4) * 30);
    }

    /// <summary>
    /// 每次升级显示技能
    /// </summary>
    protected override void ShowOnceSkill()
    {
        if (LastLevel != Level)
        {
            LastLevel = Level;
        }
    }
    //攻击时技能
    protected override void ATKOfSkill()
    {
        base.ATKOfSkill();
        //获取当前目标的血量组件    
        MasterHealth ha = Target.GetComponent<MasterHealth>();

        string[] names = { "令狐冲", "独孤求败" };
        if (GM.SelectFetter(names))
        {
            // Once set, isReal stays on in this class, and Role.Attack passes it with every normal
            // hit.
            isReal = true;
        }
        if (Level >= 1)
        {
            // timer1 is 5 or less only during a burst, so the extra half-attack lands only then:
            // AllATK 300 adds 150.
            if (timer1 <= 5 && Target != null)
            {
                ha.SetHP(this, (int)(AllATK() * 0.5f), false, null);
            }
        }
    }

    //常驻技能
    protected override void AutoOfSkill()
    {
        base.AutoOfSkill();
        if (Level >= 1)
        {

            timer1 += Time.deltaTime;
            // Ends the burst within the 5 to 10 window; ison stops this from running twice.
            if (timer1 >= 5 && timer1 < 10 && ison)
            {
                // timer1 starts at 10, so nothing is removed before the first burst is applied.
                // From then on the add and remove calls stay paired.
                AddATKspeed -= 0.5f;
                // Moving AddATKspeed from 0.5 back to 0 changes the interval from about 0.667 to 1
                // second.
                AttackInterval = 1.0f / (1 + AddATKspeed);
                if (isFetter)
                {
                    AddATK -= 0.5f;
                }
                ison = false;
            }

            // Without a target, timer1 keeps rising past 10, so the next burst starts as soon as a
            // target is found.
            if (timer1 >= 10f && Target != null)
            {
                timer1 = 0;
                ison = true;
                AddATKspeed += 0.5f;
                AttackInterval = 1.0f / (1 + AddATKspeed);
                // The companion is checked at the add only, and the remove follows it, so fielding or
                // losing the companion mid-cycle leaves AddATK balanced.
                isFetter = GM.SelectFetter("小龙女");
                if (isFetter)
                {
                    AddATK += 0.5f;
                }
            }
        }


        if (Level >= 3)
        {
            timer3 += Time.deltaTime;
            if (timer3 >= 5 && Target != null)
            {
                timer3 = 0;
                LookAtTarget();
                // Spawns on the target with 2x attack fixed at spawn. timer3 starts at 5, so the
                // first strike is immediate.
                GameObject g = Instantiate(Resources.Load<GameObject>("独孤求败Skill"), Target.transform.position, Quaternion.identity);
                g.GetComponent<Skill>().Atk = AllATK() * 2;
                g.GetComponent<Skill>().Role = this;

                string[] names = { "令狐冲", "独孤求败" };
                if (GM.SelectFetter(names))
                {
                    g.GetComponent<Skill>().IsReal = true;
                }
            }
        }


        if (Level >= 5)
        {
            timer5 += Time.deltaTime;
            if (timer5 >= 8f && Target != null)
            {
                timer5 = 0;
                LookAtTarget();
                // The prefab is named after the hero and rotated to match the model's world
                // facing. The first cast is immediate because timer5 starts at 8.
                GameObject g = Instantiate(Resources.Load<GameObject>(transform.name.Replace("(Clone)", "") + "Skill"), Target.transform.position, Quaternion.Euler(this.transform.GetChild(0).eulerAngles));
                g.GetComponent<Skill>().Atk = AllATK() * 3;
                g.GetComponent<Skill>().Role = this;
            }
        }
    }

    public override void Test()
    {
    }
}
