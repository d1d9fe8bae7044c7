using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Zhang Sanfeng: +50% base attack, a level-3 formation every 20 s that hurts the monsters in range
/// each second for 8 s, and 张无忌's 太极拳 at level 5. With 张无忌 the heroes in the formation attack
/// 50% faster while it lasts.
/// </summary>
public class ZhangSanFeng : Role
{
    float timer3 = 20f;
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
            info.text += "\n<color=blue>纯阳无极功：</color>张三丰糅合佛道典籍之长，与残缺版《九阳真经》相融合。基础攻击力增幅50%。";
        }
        if (Level >= 3)
        {
            info.text += "\n<color=blue>真武七截阵：</color>从大气磅礴的龟、蛇二山山势演化而来，森然万有包罗极广。每20秒施展阵法对范围内造成每秒攻击力X1的伤害持续8秒，阵中每多一名队友伤害增幅10%(最多70%)。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>真武七截阵：从大气磅礴的龟、蛇二山山势演化而来，森然万有包罗极广。每20秒施展阵法对范围内造成每秒攻击力X1的伤害持续8秒，阵中每多一名队友伤害增幅10%(最多70%)。</color>(3星解锁)";
        }
        if (Level >= 5)
        {
            info.text += "\n<color=blue>太极拳：</color>以柔克刚遇强则强，攻击20%概率造成攻击X2+敌人最大生命值10%的伤害。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>太极拳：以柔克刚遇强则强，攻击20%概率造成攻击X2+敌人最大生命值10%的伤害。</color>(5星解锁)";
        }
        if (GM.SelectFetter("张无忌"))
        {
            info.text += "\n<color=blue>倚天二张：</color>真武七截阵内每个参与的英雄增加50%攻速。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>倚天二张：真武七截阵内每个参与的英雄增加50%攻速。</color>(和张无忌同时出场解锁)";
        }
        RectTransform rect = info.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, (info.text.Length / 18 + 4) * 30);//设置描述框大小
    }
    protected override void ShowOnceSkill()
    {
        if (LastLevel != Level)
        {
            //纯阳无极功
            if (Level == 1)
            {
                AddATK += 0.5f;
            }
            LastLevel = Level;
            ShowRoleInfo();
        }
    }
    protected override void ATKOfSkill()
    {
        base.ATKOfSkill();
        MasterHealth TargetH = Target.GetComponent<MasterHealth>();
        if (Level >= 5)
        {
            // The same 太极拳 as 张无忌's: a 20% chance of 2x attack plus 10% of the target's MaxHP.
            if (Random.Range(0, 5) < 1)
            {
                TargetH.SetHP(this, AllATK() * 2 + (int)(TargetH.MaxHP * 0.1f), false);
                LookAtTarget();
                Instantiate(Resources.Load<GameObject>("太极拳Skill"), Target.transform.position, Quaternion.identity);
            }
        }
    }
    protected override void AutoOfSkill()
    {
        base.AutoOfSkill();
        if (Level >= 3)
        {
            timer3 += Time.deltaTime;
            if (timer3 >= 20f && Target != null)
            {
                timer3 = 0;
                ZhenWuQiJieZhen();
            }
        }
    }
    /// <summary>
    /// 真武七截阵: the formation hurts the monsters within AttackDistance each second for 8 s, +10% for
    /// each other hero within it, 70% at most.
    /// </summary>
    void ZhenWuQiJieZhen()
    {
        List<Role> inside = new List<Role>();
        for (int i = 0; i < GM.Role.Count; i++)
        {
            if (Vector3.Distance(GM.Role[i].transform.position, transform.position) <= AttackDistance)
            {
                inside.Add(GM.Role[i].GetComponent<Role>());
            }
        }
        float add = Mathf.Min(0.1f * (inside.Count - 1), 0.7f);
        GameObject obj = Instantiate(Resources.Load<GameObject>("真武七截阵Skill"), transform.position, Quaternion.identity);
        obj.GetComponent<Skill>().Atk = (int)(AllATK() * (1 + add));
        obj.GetComponent<Skill>().Role = this;
        //倚天二张
        if (GM.SelectFetter("张无忌"))
        {
            for (int i = 0; i < inside.Count; i++)
            {
                inside[i].States.Add("倚天二张");
                inside[i].AddATKspeed += 0.5f;
            }
            StartCoroutine(new Timer().SetTimer(8, delegate
            {
                // A hero sold in the meantime is left alone.
                for (int i = 0; i < inside.Count; i++)
                {
                    if (inside[i] != null)
                    {
                        inside[i].RemoveState("倚天二张");
                        inside[i].AddATKspeed -= 0.5f;
                    }
                }
            }));
        }
    }
    public override void Test()
    {
    }
}
