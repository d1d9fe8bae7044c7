/*
 * Adds Dugu Qiubai's skills on top of Role's attack loop. Update runs Role's update first, then
 * ShowOnceSkill, which acts only when Level differs from the last level seen: it turns on true
 * damage from level 3 and rebuilds the description. ATKOfSkill adds work to each ordinary attack,
 * and AutoOfSkill fires 玄铁剑 on a 5 s timer; both go through XuanTieJian.
 */
using UnityEngine;

/// <summary>
/// Dugu Qiubai: 玄铁剑 every 5 s, true damage from level 3, and at level 5 each attack also hurts every
/// monster in range. With 令狐冲 and 杨过 an attack may cast 玄铁剑 at once.
/// </summary>
public class DuGuQiuBai : Role
{
    /// <summary>
    /// Starting at 5 lets the first 玄铁剑 go off on the first frame that has a target.
    /// </summary>
    float timer1 = 5f;
    /// <summary>
    /// This starts at 0, so the first frame at level 1 or above builds the description.
    /// </summary>
    int LastLevel;
    string[] names = { "令狐冲", "杨过" };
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
            info.text += "\n<color=blue>玄铁剑：</color>使用玄铁重剑每5秒对指定范围造成攻击X2的伤害。";
        }
        if (Level >= 3)
        {
            info.text += "\n<color=blue>独孤九剑：</color>破尽天下招式，所有伤害造成无视护甲的真实伤害。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>独孤九剑：破尽天下招式，所有伤害造成无视护甲的真实伤害。</color>(3星解锁)";
        }
        if (Level >= 5)
        {
            info.text += "\n<color=blue>无剑无招之境：</color>无招胜有招，无剑胜有剑。每次攻击额外对攻击范围内所有敌人造成无视护甲攻击力一半的真实伤害。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>无剑无招之境：无招胜有招，无剑胜有剑。每次攻击额外对攻击范围内所有敌人造成无视护甲攻击力一半的真实伤害。</color>(5星解锁)";
        }
        if (GM.SelectFetter(names))
        {
            info.text += "\n<color=blue>剑魔传承：</color>攻击时15%概率施展玄铁剑。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>剑魔传承：攻击时15%概率施展玄铁剑。</color>(和令狐冲、杨过同时出场解锁)";
        }
        RectTransform rect = info.GetComponent<RectTransform>();
        // The box grows with the text: 180 characters give (10 + 4) x 30 = 420.
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, (info.text.Length / 18 + 4) * 30);//设置描述框大小
    }
    protected override void ShowOnceSkill()
    {
        if (LastLevel != Level)
        {
            //独孤九剑
            if (Level >= 3)
            {
                isReal = true;
            }
            LastLevel = Level;
            ShowRoleInfo();
        }
    }
    protected override void ATKOfSkill()
    {
        base.ATKOfSkill();
        //无剑无招之境
        if (Level >= 5)
        {
            for (int i = GM.Masters.Count - 1; i >= 0; i--)
            {
                if (Vector3.Distance(GM.Masters[i].transform.position, transform.position) <= AttackDistance)
                {
                    // This uses integer division, so an AllATK of 301 deals 150 true damage to
                    // each monster within AttackDistance.
                    GM.Masters[i].GetComponent<MasterHealth>().SetHP(this, AllATK() / 2, true);
                }
            }
        }
        //剑魔传承
        if (GM.SelectFetter(names) && Random.Range(0, 100) < 15)
        {
            // Random.Range with ints returns 0 to 99, so 15 of its 100 values pass, a 15% chance
            // per attack.
            XuanTieJian();
        }
    }
    protected override void AutoOfSkill()
    {
        base.AutoOfSkill();
        if (Level >= 1)
        {
            timer1 += Time.deltaTime;
            // The timer keeps growing while there is no target, so 玄铁剑 goes off as soon as one
            // appears.
            if (timer1 >= 5f && Target != null)
            {
                timer1 = 0;
                XuanTieJian();
            }
        }
    }
    /// <summary>
    /// 玄铁剑
    /// </summary>
    void XuanTieJian()
    {
        LookAtTarget();
        // The skill is placed on the target, and its prefab has speed 0, so it stays there and
        // hits within 1.5 for 0.5 s.
        GameObject obj = Instantiate(Resources.Load<GameObject>("独孤求败Skill"), Target.transform.position, Quaternion.identity);
        obj.GetComponent<Skill>().Atk = AllATK() * 2;
        obj.GetComponent<Skill>().IsReal = isReal;
        obj.GetComponent<Skill>().Role = this;
    }
    public override void Test()
    {
    }
}
