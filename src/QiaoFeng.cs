/*
 * Qiao Feng hero built on Role. Role.Update runs the attack loop and this Update then runs
 * ShowOnceSkill, while the base class calls the two skill hooks overridden here. AutoOfSkill
 * drives two timed skills by summing frame time: a staff strike every 10 seconds and an
 * 18-projectile volley run as a coroutine. ATKOfSkill adds a 15% area stun on landed hits from
 * Level 5. ShowRoleInfo appends skill text to the shared info panel and greys out skills that are
 * locked or need companions who are absent.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QiaoFeng : Role
{
    /// <summary>
    /// Starts at the 10-second threshold, so the staff strike fires on the first frame the skill
    /// runs with a target.
    /// </summary>
    float timer1=10;
    /// <summary>
    /// Starts 15 seconds into its 20-second cycle, so the first volley comes after about 5 seconds
    /// of attacking and then every 20.
    /// </summary>
    float timer3=15;
    float distance5=1;
    List<Vector3> pos=new List<Vector3>();
    int LastLevel;
    /// <summary>
    /// Facing is captured once per volley, so every projectile flies the same way even if the model
    /// turns during the 6 seconds.
    /// </summary>
    Vector3 forward;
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
            info.text += "\n<color=blue>打狗棒法：</color>丐帮帮主代代相传的武功，棒影飞舞，神龙夭矫，如流星赶月。每10秒对前方挥出棒击，造成攻击力X3的伤害。";
        }
        if (Level >= 3)
        {
            info.text += "\n<color=blue>降龙十八掌：</color>丐帮镇帮神功，外门武学中的巅峰绝诣。每20秒掌力挥出十八条飞龙每条造成攻击力一半的伤害。";

        }
        else
        {
            info.text += "\n<color=#C6C6C6>降龙十八掌：" + "丐帮镇帮神功，外门武学中的巅峰绝诣。每20秒掌力挥出十八条飞龙每条造成攻击力一半的伤害。" + "</color>(3星解锁)";
        }
        if (Level >= 5)
        {
            info.text += "\n<color=blue>擒龙功：</color>丐帮失传百年的神功，仅乔峰练成。攻击15%概率对前方范围敌人造成攻击力X2的伤害并控制1秒。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>擒龙功：" + "丐帮失传百年的神功，仅乔峰练成。攻击15%概率对攻击目标及其周围敌人造成攻击力X2的伤害并控制1秒。" + "</color>(5星解锁)";
        }

        string[] names = { "虚竹", "段誉" };
        if (GM.SelectFetter(names))
        {
            info.text += "\n<color=blue>兄弟情深：</color>擒龙功的影响范围提升50%。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>兄弟情深：" + "擒龙功的影响范围提升50%。" + "</color>(和段誉、虚竹同时出场解锁)";
        }


        RectTransform rt = info.GetComponent<RectTransform>();
        // Panel height grows with text length: 180 characters gives (10 + 4) * 30 = 420.
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, (info.text.Length / 18 + 4) * 30);
    }

    /// <summary>
    /// 每次升级显示技能
    /// </summary>
    protected override void ShowOnceSkill()
    {
        // Only records the level; nothing else happens here on a level change.
        if (LastLevel != Level)
        {
            LastLevel = Level;
        }
    }
    //攻击技能
    protected override void ATKOfSkill()
    {
        base.ATKOfSkill();
        string[] names = { "虚竹", "段誉" };
        if (GM.SelectFetter(names))
        {
            // With both companions fielded the radius goes from 1 to 1.5; this branch sets it and
            // no line here sets it back.
            distance5 = 1.5f;
        }

        if (Level >= 5)
        {
            // The int Range excludes 100, so 15 of its 100 values pass, a 15% chance per landed
            // hit.
            if (Random.Range(0, 100) < 15)
            {

                for (int i = GM.Masters.Count - 1; i >= 0; i--)
                {
                    // Scans every enemy within distance5 of the current target, backwards so that
                    // one killed and taken off the list skips none. The target itself takes 1x
                    // attack, and the others take 2x.
                    if (Vector3.Distance(Target.transform.position, GM.Masters[i].transform.position) <= distance5)
                    {
                        if (GM.Masters[i] != null)
                        {
                            GM.Masters[i].GetComponent<MasterMove>().SetStopTime(1);
                            if (GM.Masters[i] == Target)
                            {
                                GM.Masters[i].GetComponent<MasterHealth>().SetHP(this, AllATK(), false, null);
                            }
                            else
                            {
                                GM.Masters[i].GetComponent<MasterHealth>().SetHP(this, AllATK() * 2, false, null);
                            }
                        }

                    }
                }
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
            // Time keeps accumulating while there is no target, so the strike fires as soon as one
            // appears.
            if (timer1 >= 10f && Target != null)
            {
                timer1 = 0;

                LookAtTarget();
               // Spawns at the hero and is aimed along the model's facing after LookAtTarget has
               // turned it.
               GameObject g= Instantiate(Resources.Load<GameObject>("打狗棒法Skill"), this.transform.position, Quaternion.identity);
                g.transform.forward = self.forward;
                // Damage is fixed at spawn: AllATK 200 gives 600, and later buffs do not change
                // this projectile.
                g.GetComponent<Skill>().Atk = AllATK() * 3;
                g.GetComponent<Skill>().Role = this;
            }
        }

        if (Level >= 3)
        {
            timer3 += Time.deltaTime;
            if (timer3 >= 20f && Target != null)
            {
                timer3 = 0;

                StartCoroutine(XiangLongShiBaZhang());
            }
        }
    }

    /// <summary>
    /// Casts 18 projectiles, 6 rounds over 3 lanes, each worth half attack. A 0.25-second wait
    /// after each spawn and after each round makes a round take 1 second and the whole volley 6
    /// seconds.
    /// </summary>
    IEnumerator XiangLongShiBaZhang()
    {
        LookAtTarget();
        pos.Clear();
        // Lanes start 3 units behind the hero, at 1.5 to the left, at the centre and at 1.5 to the
        // right.
        pos.Add(self.position - self.forward.normalized * 3 - self.right.normalized * 1.5f);
        pos.Add(self.position - self.forward.normalized * 3 - self.right.normalized * 0f);
        pos.Add(self.position - self.forward.normalized * 3 + self.right.normalized * 1.5f);
        forward = self.forward;
        for (int i = 0; i < 6; i++)
        {
            for (int k = 0; k < 3; k++)
            {               
                // Each spawn shifts sideways by up to ±1.5, so the projectiles do not stack in a
                // line.
                float r= Random.Range(-1.5f,1.5f);
              GameObject g=  Instantiate(Resources.Load<GameObject>("降龙十八掌Skill"), pos[k] + self.right.normalized * r, Quaternion.Euler(self.forward));
                // Replaces the rotation given at spawn with the facing stored when the cast began.
                g.transform.forward = forward;
                // Truncated to int: AllATK 151 gives 75 per projectile.
                g.GetComponent<Skill>().Atk = (int)(AllATK() * 0.5f);
                g.GetComponent<Skill>().Role = this;
                g.GetComponent<HighlightableObject>().ConstantOn(Color.yellow);
                yield return new WaitForSeconds(0.25f);
            }
            yield return new WaitForSeconds(0.25f);
        }
       
    }

    public override void Test()
    {
    }
}
