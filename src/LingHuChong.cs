/*
 * Gives 令狐冲 his level-gated skills and two pairing effects, on top of the shared Role loop. The
 * isReal flag is passed to the level-5 damage calls and to the 华山剑法 skill. ShowOnceSkill sets it
 * from level 3, and ATKOfSkill sets it when the names pairing holds; this class never sets it back
 * to false. ATKOfSkill also grows a capped attack bonus and, from level 5, rolls one of four area
 * effects around the target. AutoOfSkill runs the timed sword area and the pairing that stops
 * every master.
 */
using UnityEngine;

public class LingHuChong : Role
{
    float timer1 = 10f;
    float timerfetter = 12f;
    int LastLevel;
    int skillATK=0;
    /// <summary>
    /// Both names are passed together to the pairing check behind 剑魔传承.
    /// </summary>
    string[] names= new string[] { "独孤求败", "杨过" };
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
            if (isReal)
            {
                info.text += "\n<color=blue>华山剑法：</color>使用华山剑法每5秒对指定范围造成无视护甲攻击X2的真实伤害。";
            }
            else
            {
                info.text += "\n<color=blue>华山剑法：</color>使用华山剑法每5秒对指定范围造成攻击X2的伤害。";
            }
        }
        if (Level >= 3)
        {
            info.text += "\n<color=blue>吸星大法：</color>攻击时25%概率吸取2点攻击。(上限400)";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>吸星大法：攻击时25%概率吸取2点攻击。(上限400)</color>(3星解锁)";
        }
        if (Level >= 5)
        {
            info.text += "\n<color=blue>五岳剑法：</color>思过崖石壁上所记载的武功。攻击时25%概率对目标及范围随机造成3倍暴击、减甲50持续5秒、减速2秒、眩晕1秒等效果。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>五岳剑法：思过崖石壁上所记载的武功。攻击时25%概率对目标及范围随机造成3倍暴击、减甲50持续5秒、减速2秒、眩晕1秒等效果。</color>(5星解锁)";
        }
        if (GM.SelectFetter("任盈盈"))
        {
            info.text += "\n<color=blue>笑傲江湖：</color>与任盈盈合奏笑傲江湖，每10秒可控制全场敌人2秒。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>笑傲江湖：与任盈盈合奏笑傲江湖，每10秒可控制全场敌人2秒。</color>(和任盈盈同时出场解锁)";
        }
        if (GM.SelectFetter(names))
        {
            info.text += "\n<color=blue>剑魔传承：</color>领悟独孤九剑，所有伤害造成无视护甲的真实伤害。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>剑魔传承：领悟独孤九剑，所有伤害造成无视护甲的真实伤害。</color>(和独孤求败、杨过同时出场解锁)";
        }
        RectTransform rect = info.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, (info.text.Length / 18 + 4) * 30);//设置描述框大小
    }
    protected override void ShowOnceSkill()
    {
        if (LastLevel != Level)
        {
            // This runs only on the frame Level changes, and switches isReal on once Level is 3 or
            // more.
            if (Level >= 3)
            {
                isReal = true;
            }
            LastLevel = Level;
        }
    }
    protected override void ATKOfSkill()
    {
        base.ATKOfSkill();
        MasterHealth TargetH = Target.GetComponent<MasterHealth>();
        if (GM.SelectFetter(names))
        {
            isReal = true;
        }
        if (Level >= 3)
        {
            // skillATK grows from 0 in steps of 2 and is checked before the step, so it stops at
            // exactly 400.
            if (skillATK < 400)
            {
            // The old bonus is taken out and the new total put back, so ExtraATK changes by just
            // the step. For example, with skillATK 10 and a hit, 10 is removed and 12 added, a net
            // gain of 2.
            ExtraATK -= skillATK;
            int a = Random.Range(0, 4);
            // a is 0 to 3, so a < 1 is a 25% chance.
            skillATK += a < 1 ? 2 : 0;
            ExtraATK += skillATK;
            }
        }
        if (Level >= 5)
        {
            int a = Random.Range(0, 4);
            if (a < 1)
            {
                // After the 25% roll, b picks one of four effects with equal odds, so each effect
                // comes up on about 1 attack in 16.
                int b = Random.Range(0, 4);
                if (b == 0)
                {
                    // Backwards, so a master killed and taken off the list skips none of the others.
                    for (int i = GM.Masters.Count - 1; i >= 0; i--)
                    {
                        // Range is 1 unit from the target. The target is at distance 0 from
                        // itself, so it is always among those hit.
                        if (GM.Masters[i] != null && Vector3.Distance(Target.transform.position, GM.Masters[i].transform.position) <= 1)
                        {
                            // The target takes 2x attack and the other masters in range take 3x.
                            if (GM.Masters[i] == Target)
                            {
                                GM.Masters[i].GetComponent<MasterHealth>().SetHP(this, (int)(AllATK() * 2f), isReal);
                            }
                            else
                            {
                                GM.Masters[i].GetComponent<MasterHealth>().SetHP(this, (int)(AllATK() * 3f), isReal);
                            }
                        }
                    }
                }
                if (b == 1)
                {
                    // These three effects only change movement or armor, so a forward loop is
                    // enough.
                    for (int i = 0; i < GM.Masters.Count; i++)
                    {
                        if (GM.Masters[i] != null && Vector3.Distance(Target.transform.position, GM.Masters[i].transform.position) <= 1)
                        {
                            GM.Masters[i].GetComponent<MasterMove>().SetSpeedCut(0.7f, 2);
                        }
                    }
                }
                if (b == 2)
                {
                    for (int i = 0; i < GM.Masters.Count; i++)
                    {
                        if (GM.Masters[i] != null && Vector3.Distance(Target.transform.position, GM.Masters[i].transform.position) <= 1)
                        {
                            GM.Masters[i].GetComponent<MasterMove>().SetStopTime(1);
                        }
                    }
                }
                if (b == 3)
                {
                    for (int i = 0; i < GM.Masters.Count; i++)
                    {
                        if (GM.Masters[i] != null && Vector3.Distance(Target.transform.position, GM.Masters[i].transform.position) <= 1)
                        {
                            GM.Masters[i].GetComponent<MasterHealth>().SetArmor(50, 5);
                        }
                    }
                }
            }
        }
    }
    protected override void AutoOfSkill()
    {
        base.AutoOfSkill();
        if (Level >= 1)
        {
            timer1 += Time.deltaTime;
            // timer1 starts at 10, above the 5.5 threshold, so the first cast comes as soon as
            // there is a Target, then every 5.5 seconds.
            if (timer1 >= 5.5f)
            {
                if (Target != null)
                {
                    timer1 = 0;
                    LookAtTarget();
                    GameObject obj = Instantiate(Resources.Load<GameObject>("华山剑法Skill"), Target.transform.position, Quaternion.Euler(transform.GetChild(0).eulerAngles));
                    obj.GetComponent<Skill>().Atk = AllATK() * 2;
                    obj.GetComponent<Skill>().Role = this;
                    // The current isReal is handed over, so the area deals true damage once the
                    // flag is set.
                    obj.GetComponent<Skill>().IsReal = isReal;
                }
            }
        }
        if (GM.SelectFetter("任盈盈"))
        {
            timerfetter += Time.deltaTime;
            // timerfetter starts at 12, so the first stop is ready at once. It waits for a Target,
            // then stops every master on the list, not only those nearby.
            if (timerfetter >= 12f)
            {
                if (Target != null)
                {
                    timerfetter = 0;
                    for (int i = 0; i < GM.Masters.Count; i++)
                    {
                        if (GM.Masters[i] != null)
                        {
                            GM.Masters[i].GetComponent<MasterMove>().SetStopTime(2);
                        }
                    }
                }
            }
        }
    }
    public override void Test()
    {
    }
   
}
