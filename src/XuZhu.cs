/*
 * Xu Zhu hero built on Role. ATKOfSkill raises flat attack by chance on each landed hit and, from
 * Level 3, slows the target and adds a 15% hit. AutoOfSkill casts a timed area skill at Level 5.
 * Fielding 段誉 and 乔峰 together raises the growth cap, and ShowRoleInfo greys out locked text.
 */
using UnityEngine;

public class XuZhu : Role
{
    /// <summary>
    /// Starts at the threshold, so the first cast comes on the first frame with a target.
    /// </summary>
    float timer5 = 10;

    string[] names = { "段誉", "乔峰" };
    int skillMax = 400;
    int LastLevel;
    /// <summary>
    /// Attack gained so far by the growth skill; it is always a multiple of 5.
    /// </summary>
    int skillATK;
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
            info.text += "\n<color=blue>北冥神功：</color>攻击时25%概率吸取5点攻击。(上限400)";
        }
        if (Level >= 3)
        {
            info.text += "\n<color=blue>生死符：</color>攻击使目标的移速降低30%持续5秒并额外造成15%攻击的伤害。";

        }
        else
        {
            info.text += "\n<color=#C6C6C6>生死符：" + "攻击使目标的移速降低30%持续5秒并额外造成15%攻击的伤害。" + "</color>(3星解锁)";
        }
        if (Level >= 5)
        {
            info.text += "\n<color=blue>天山六阳掌：</color>每10秒朝目标范围发出掌力造成每秒攻击X1的伤害持续4秒。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>天山六阳掌：" + "每10秒朝目标范围发出掌力造成每秒攻击X1的伤害持续4秒。" + "</color>(5星解锁)";
        }

        if (GM.SelectFetter(names))
        {
            info.text += "\n<color=blue>兄弟情深：</color>北冥神功吸取攻击力上限变为600。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>兄弟情深：" + "北冥神功吸取攻击力上限变为600。" + "</color>(和段誉、乔峰同时出场解锁)";
        }

        RectTransform rt = info.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, (info.text.Length / 18 + 4) * 30);
    }

    /// <summary>
    /// 每次升级显示技能
    /// </summary>
    protected override void ShowOnceSkill()
    {
        // Only records the level; a level change has no other effect here.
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
            if (GM.SelectFetter(names))
            {
                // The cap is re-evaluated on every hit, before the bonus is checked against it.
                // Once the total passes 400, losing the companions does not reduce it.
                skillMax = 600;
            }
            else
            {
                skillMax = 400;
            }
            //随机收集金钟罩碎片给自己加攻
            if (skillATK < skillMax)
            {
                //先减自身卸载之前的额外攻击；
                ExtraATK -= skillATK;
                int addSkill = Random.Range(0, 4);
                // 25% chance of +5 per hit: 80 successes reach 400, and 40 more reach 600 with the
                // pair.
                skillATK += addSkill < 1 ? 5 : 0;
                ExtraATK += skillATK;
            }
        }
        //3级攻击时生死技能被动
        if (Level >= 3)
        {

            // Every landed hit reapplies the slow. The 15% extra is truncated, so AllATK 200 adds
            // 30.
            Target.GetComponent<MasterMove>().SetSpeedCut(0.6f, 5);
            ha.SetHP(this, (int)(AllATK() * 0.15f), false, null);
        }
    }

    //常驻技能
    protected override void AutoOfSkill()
    {
        base.AutoOfSkill();
        // Runs only when Level is exactly 5.
        if (Level == 5)
        {
            timer5 += Time.deltaTime;
            if (timer5 >= 10f && Target != null)
            {
                timer5 = 0;

                LookAtTarget();
                // The prefab is found by the hero's name with the clone suffix removed, plus
                // Skill, and it spawns on the target.
                GameObject g = Instantiate(Resources.Load<GameObject>( transform.name.Replace("(Clone)", "") + "Skill"), Target.transform.position, Quaternion.identity);
                g.GetComponent<Skill>().Atk = AllATK() ;
                g.GetComponent<Skill>().Role = this;
            }
        }
    }

    public override void Test()
    {
    }
}
