/*
 * Gives 王语嫣 an ally-pointing skill and two auras, on top of the shared Role loop. AutoOfSkill
 * spawns 指点Skill on a random ally every 5 seconds. From levels 3 and 5 it also rescans all masters
 * every half second: those within AttackDistance + 1 get the "看破" tag (armor down 20) or the
 * "神仙姐姐" tag (speed capped), and those outside are untagged. The tags record which masters carry
 * each effect, so leaving range, or OnDestroy, gives back exactly what was taken.
 */
using UnityEngine;

public class WangYuYan : Role
{
    float timer1 = 10f, timer3 = 7f, timer5;
    float timerState1 = 5f;
    float timerState3 = 1f;
    float timerState5 = 1f;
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
            info.text += "\n<color=blue>指点：</color>王语嫣博览天下武学，每5秒可指点一人提升50%攻击力，持续15秒。";
        }
        if (Level >= 3)
        {
            info.text += "\n<color=blue>看破：</color>王语嫣博览天下武学，可看破敌人招式减少攻击范围内的所有敌人20点护甲。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>看破：王语嫣博览天下武学，可看破敌人招式减少攻击范围内的所有敌人20点护甲。</color>(3星解锁)";
        }
        if (Level >= 5)
        {
            info.text += "\n<color=blue>神仙姐姐：</color>美艳动人，令人望而却步。减少攻击范围内的所有敌人15%移速。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>神仙姐姐：美艳动人，令人望而却步。减少攻击范围内的所有敌人15%移速。</color>(5星解锁)";
        }
        if (GM.SelectFetter("段誉"))
        {
            info.text += "\n<color=blue>神仙眷侣：</color>指点额外提升50%攻速。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>神仙眷侣：指点额外提升50%攻速。</color>(和段誉同时出场解锁)";
        }
        RectTransform rect = info.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, (info.text.Length / 18 + 4) * 30);//设置描述框大小
    }
    protected override void ShowOnceSkill()
    {
        if (LastLevel != Level)
        {
            LastLevel = Level;
        }
    }
    protected override void ATKOfSkill()
    {
        base.ATKOfSkill();
        MasterHealth TargetH = Target.GetComponent<MasterHealth>();


    }
    protected override void AutoOfSkill()
    {
        base.AutoOfSkill();
        if (Level >= 1)
        {
            timerState1 += Time.deltaTime;
            // timerState1 starts at 5, so the first pick happens on the first frame.
            if (timerState1 >= 5)
            {
                timerState1 = 0;
                // Random.Range with ints excludes the top, so any index of GM.Role can come up,
                // this hero's included.
                int randomint = Random.Range(0, GM.Role.Count);
                Role t = GM.Role[randomint].GetComponent<Role>();
                // A pick that is this hero (compared by name) or already carries 指点 is skipped.
                if (!t.IsHaveState("指点") && GM.Role[randomint].name != transform.name)
                {
                    Instantiate(Resources.Load<GameObject>("指点Skill"), t.transform.position, Quaternion.identity);
                }
                else
                {
                    // Leaving the timer at the threshold makes the next frame pick again, rather
                    // than waiting another 5 seconds.
                    timerState1 = 5;
                }
            }
        }
        if (Level >= 3)
        {
            timerState3 += Time.deltaTime;
            // timerState3 starts at 1, so the first scan runs at once and then every 0.5 seconds.
            if (timerState3 >= 0.5f)
            {
                timerState3 = 0;
                for (int i = 0; i < GM.Masters.Count; i++)
                {
                    MasterHealth m = GM.Masters[i].GetComponent<MasterHealth>();
                    // Range reaches one unit past AttackDistance.
                    if (Vector3.Distance(m.transform.position, transform.position) <= AttackDistance + 1)
                    {
                        // The tag keeps a master that stays in range from losing another 20 armor
                        // on every scan.
                        if (!m.IsHaveState("看破"))
                        {
                            m.States.Add("看破");
                            m.AddArmor -= 20;
                        }
                    }
                    else
                    {
                        if (m.IsHaveState("看破"))
                        {
                            m.RemoveState("看破");
                            m.AddArmor += 20;
                        }
                    }
                }
            }
        }
        if (Level >= 5)
        {
            timerState5 += Time.deltaTime;
            if (timerState5 >= 0.5f)
            {
                timerState5 = 0;
                for (int i = 0; i < GM.Masters.Count; i++)
                {
                    MasterMove mastermove = GM.Masters[i].GetComponent<MasterMove>();
                    MasterHealth masterhealth = GM.Masters[i].GetComponent<MasterHealth>();
                    if (Vector3.Distance(GM.Masters[i].transform.position, transform.position) <= AttackDistance + 1)
                    {
                        if (!masterhealth.IsHaveState("神仙姐姐"))
                        {
                            masterhealth.States.Add("神仙姐姐");
                            // This caps the speed rather than multiplying it: 1 becomes 0.85,
                            // while a master already at 0.7 keeps 0.7.
                            if (mastermove.AddSpeed > 0.85f)
                            {
                                mastermove.AddSpeed = 0.85f;
                            }
                        }
                    }
                    else
                    {
                        if (masterhealth.IsHaveState("神仙姐姐"))
                        {
                            masterhealth.RemoveState("神仙姐姐");
                            // Speed is restored only if it still equals the value set above, so a
                            // value set by something else is left as it is.
                            if (mastermove.AddSpeed == 0.85f)
                            {
                                mastermove.AddSpeed = 1f;
                            }
                        }
                    }
                }
            }
        }
    }
    private void OnDestroy()
    {
        for (int i = 0; i < GM.Masters.Count; i++)
        {
            // Masters destroyed since being listed are skipped.
            if (GM.Masters[i] != null)
            {
                MasterMove mastermove = GM.Masters[i].GetComponent<MasterMove>();
                MasterHealth masterhealth = GM.Masters[i].GetComponent<MasterHealth>();
                if (masterhealth.IsHaveState("看破"))
                {
                    masterhealth.RemoveState("看破");
                    masterhealth.AddArmor += 20;
                }
                if (masterhealth.IsHaveState("神仙姐姐"))
                {
                    masterhealth.RemoveState("神仙姐姐");
                    if (mastermove.AddSpeed == 0.85f)
                    {
                        mastermove.AddSpeed = 1f;
                    }
                }
            }
        }
    }
    public override void Test()
    {
    }
}
