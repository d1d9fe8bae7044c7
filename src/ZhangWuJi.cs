/*
 * Gives 张无忌 his level-gated skills and two pairing effects, on top of the shared Role loop.
 * ShowOnceSkill adds the level-1 attack bonus and refreshes the info text whenever Level changes.
 * On each attack, ATKOfSkill rolls the knockback strike from level 3 and the 太极拳 hit from level 5.
 * AutoOfSkill casts 太极剑 on a timer while the 张三丰 pairing check holds. The 周芷若 pairing turns the
 * knockback from a single-target hit into one on every master within 1 unit of the target.
 */
using UnityEngine;

public class ZhangWuJi : Role
{
    float timer5 = 10f;
    float timerFetter = 10f;
    int LastLevel;
    Color[] _colors = { Color.red, new Color(1, 0.4f, 0), Color.yellow, Color.green, Color.cyan, new Color(1, 0, 1) };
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
            info.text += "\n<color=blue>九阳神功：</color>易筋洗髓，生出氤氲紫气，内力自生速度奇快，无穷无尽。增加50%的基础攻击力。";
        }
        if (Level >= 3)
        {
            info.text += "\n<color=blue>乾坤大挪移：</color>激发潜力，牵引挪移，其中变化神奇，匪夷所思。攻击时15%概率击退敌人并且造成攻击X4的伤害。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>乾坤大挪移：激发潜力，牵引挪移，其中变化神奇，匪夷所思。攻击时15%概率击退敌人并且造成攻击X4的伤害。</color>(3星解锁)";
        }
        if (Level >= 5)
        {
            info.text += "\n<color=blue>太极拳：</color>以柔克刚遇强则强，攻击20%概率造成攻击X2+敌人最大生命值10%的伤害。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>太极拳：以柔克刚遇强则强，攻击20%概率造成攻击X2+敌人最大生命值10%的伤害。</color>(5星解锁)";
        }
        if (GM.SelectFetter("张三丰"))
        {
            info.text += "\n<color=blue>倚天二张：</color>领悟太极剑，每10秒对范围敌人造成攻击X2+敌人最大生命值10%的伤害。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>倚天二张：领悟太极剑，每10秒对范围敌人造成攻击X2+敌人最大生命值10%的伤害。</color>(和张三丰同时出场解锁)";
        }
        if (GM.SelectFetter("周芷若"))
        {
            info.text += "\n<color=blue>相忘江湖：</color>乾坤大挪移变成小范围效果。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>相忘江湖：乾坤大挪移变成小范围效果。</color>(和周芷若同时出场解锁)";
        }
        RectTransform rect = info.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, (info.text.Length / 18 + 4) * 30);//设置描述框大小
    }
    protected override void ShowOnceSkill()
    {
        if (LastLevel != Level)
        {
            // Only a change to exactly 1 adds the 0.5 attack bonus.
            if (Level == 1)
            {
                AddATK += 0.5f;
            }
            LastLevel = Level;
            // This is called on every level change, so the unlocked and locked skill lines are
            // redrawn.
            ShowRoleInfo();
        }
    }
    protected override void ATKOfSkill()
    {
        base.ATKOfSkill();
        MasterHealth TargetH = Target.GetComponent<MasterHealth>();
        if (Level >= 3)
        {
            // a is 0 to 99, so a < 15 is a 15% chance.
            int a = UnityEngine.Random.Range(0, 100);
            if (a < 15)
            {
                if (GM.SelectFetter("周芷若"))
                {
                    LookAtTarget();
                    GameObject obj = Instantiate(Resources.Load<GameObject>("乾坤大挪移Skill"), Target.transform.position, Quaternion.identity);
                    // Backwards, so a master killed and taken off the list skips none of the others.
                    for (int i = GM.Masters.Count - 1; i >= 0; i--)
                    {
                        if (GM.Masters[i] != null && Vector3.Distance(Target.transform.position, GM.Masters[i].transform.position) <= 1)
                        {
                            // Each master in range moves 1 unit against the way the target faces.
                            // The target moves too, and distance checks later in the loop measure
                            // from its new position.
                            GM.Masters[i].transform.position -= Target.transform.forward.normalized * 1f;
                            if (GM.Masters[i] == Target)
                            {
                                // The main target and the others in range take 4x. Without the
                                // pairing, only the target takes 4x.
                                GM.Masters[i].GetComponent<MasterHealth>().SetHP(this, (int)(AllATK() * 4f), false);
                            }
                            else
                            {
                                GM.Masters[i].GetComponent<MasterHealth>().SetHP(this, (int)(AllATK() * 4f), false);
                            }
                        }

                    }
                }
                else
                {
                    // Damage comes first, then the target is pushed 1 unit against its own facing.
                    TargetH.SetHP(this, AllATK() * 4, false);
                    Target.transform.position -= Target.transform.forward.normalized * 1f;
                }
            }
        }
        if (Level >= 5)
        {
            // a is 0 to 4, so a < 1 is a 20% chance.
            int a = UnityEngine.Random.Range(0, 5);
            if (a < 1)
            {
                // Deals 2x attack plus 10% of the target's MaxHP, truncated. For example, with 100
                // attack and 2000 MaxHP, the damage is 200 + 200 = 400.
                TargetH.SetHP(this, AllATK() * 2 + (int)(TargetH.MaxHP * 0.1f), false);

                LookAtTarget();
                // The 太极拳Skill object gets no Atk or Role here; the damage of this effect comes
                // from the SetHP call above.
                GameObject obj = Instantiate(Resources.Load<GameObject>("太极拳Skill"), Target.transform.position, Quaternion.identity);
            }
        }
    }
    protected override void AutoOfSkill()
    {
        base.AutoOfSkill();
        if (GM.SelectFetter("张三丰"))
        {
            timerFetter += Time.deltaTime;
            // Fires every 10 seconds. It starts ready because timerFetter begins at 10.
            if (timerFetter >= 10f)
            {
                // While there is no Target the timer keeps growing, so the cast fires as soon as
                // one appears.
                if (Target != null)
                {
                    timerFetter = 0;
                    LookAtTarget();
                    GameObject obj = Instantiate(Resources.Load<GameObject>("太极剑Skill"), Target.transform.position, Quaternion.identity);
                    // Atk is set to twice the attack, and no MaxHP share is added to it here.
                    obj.GetComponent<Skill>().Atk = AllATK() * 2;
                    obj.GetComponent<Skill>().Role = this;
                }
            }
        }
    }
    public override void Test()
    {
    }
}
