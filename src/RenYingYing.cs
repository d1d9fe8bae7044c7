/*
 * Ren Yingying hero built on Role with the same hook pattern. AutoOfSkill adds attack and speed
 * once per wave and casts an area skill on a timer. ATKOfSkill drains attack and deals bonus hits
 * from Level 5. ShowRoleInfo appends the skill texts, greyed out while a skill is locked or while
 * 令狐冲 is absent.
 */
using UnityEngine;

public class RenYingYing : Role
{
    float timer1 = 10;
    /// <summary>
    /// Starts 7 seconds into its 10-second cycle, so the first area cast comes about 3 seconds into
    /// attacking.
    /// </summary>
    float timer3 = 7;
    float timer5 = 0;

    float timerState1 = 5;
    float timerState3 = 1;
    float timerState5 = 1;
    int LastLevel;
    /// <summary>
    /// Attack gained so far from 吸星大法; this amount is included in ExtraATK alongside equipment
    /// bonuses.
    /// </summary>
    int skillATK;
    /// <summary>
    /// Wave number last rewarded; it starts at 0, so the first wave seen gives the bonus.
    /// </summary>
    int LastGMLevel;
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
            info.text += "\n<color=blue>日月光华功：</color>吸收日月之光华提升自己修为。每波开始时增加10点攻击力和0.1%的攻速。";
        }
        if (Level >= 3)
        {
            info.text += "\n<color=blue>幻陇天魔手：</color>每10秒施展如幻似梦的招式对范围内敌人造成攻击力X4的伤害。";

        }
        else
        {
            info.text += "\n<color=#C6C6C6>幻陇天魔手：" + "每10秒施展如幻似梦的招式对范围内敌人造成攻击力X4的伤害。" + "</color>(3星解锁)";
        }
        if (Level >= 5)
        {
            info.text += "\n<color=blue>吸星大法：</color>攻击时25%概率吸取2点攻击。(上限400)";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>吸星大法：" + "攻击时25%概率吸取2点攻击。(上限400)" + "</color>(5星解锁)";
        }

        if (GM.SelectFetter("令狐冲"))
        {
            info.text += "\n<color=blue>笑傲江湖：</color>与令狐冲合奏笑傲江湖，每10秒可控制全场敌人2秒。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>笑傲江湖：" + "与令狐冲合奏笑傲江湖，每10秒可控制全场敌人2秒。" + "</color>(和令狐冲同时出场解锁)";
        }

        RectTransform rt = info.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, (info.text.Length / 18+4) * 30);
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
        if (Level >= 1)
        {
            // timer1 stays at 10 in this class, so this condition never holds and no hit deals the
            // extra half-attack.
            if (timer1 <= 5 && Target != null)
            {
                ha.SetHP(this, (int)(AllATK() * 0.5f), false, null);
            }
        }

        if (Level >= 5)

        {
            //吸星大法: a 1-in-4 chance per hit to add 2 attack, capped below 400. Old and new values
            // are swapped in ExtraATK so they are not counted twice.
            if (skillATK < 400)
            {
                // Net change per hit is +2 or 0: with skillATK at 10, ExtraATK loses 10 and then
                // gains 12.
                ExtraATK -= skillATK;
                int addSkill = Random.Range(0, 4);
                // Range(0, 4) yields 0 to 3 and only 0 passes, a 25% chance. Steps of 2 from 0
                // land exactly on 400.
                skillATK += addSkill < 1 ? 2 : 0;
                ExtraATK += skillATK;
            }
            // Half of landed hits deal an extra full AllATK, so 300 attack adds another 300.
            if (Random.Range(0, 4) < 2)
            {
                ha.SetHP(this, AllATK(), false, null);
            }
        }
    }

    //常驻技能
    protected override void AutoOfSkill()
    {
        base.AutoOfSkill();

        if (Level >= 1 && GM.Level >= 1)
        {
            // This runs only while attacking, because Role.Update calls AutoOfSkill only then. A
            // wave change seen later still gives one bonus, and waves that pass unseen give none.
            if (LastGMLevel != GM.Level)
            {
                ExtraATK += 10;
                // Adds 0.001 attack speed: moving AddATKspeed from 0 to 0.001 cuts the interval
                // from 1 to about 0.999 seconds.
                AddATKspeed += 0.001f;
                LastGMLevel = GM.Level;
            }
        }

        if (Level >= 3)
        {
            timer3 += Time.deltaTime;

            if (timer3 >= 10f && Target != null)
            {
                timer3 = 0;

                LookAtTarget();
                // Placed on the target rather than the hero, with damage fixed at spawn at 4x
                // AllATK.
                GameObject g = Instantiate(Resources.Load<GameObject>("幻陇天魔手Skill"), Target.transform.position, Quaternion.identity);
                g.GetComponent<Skill>().Atk = AllATK() * 4;
                g.GetComponent<Skill>().Role = this;
            }
        }
    }

    public override void Test()
    {
    }
}
