/*
 * Gives 小龙女 a repeating self-buff, a timed sword area and level-5 double effects, on top of the
 * shared Role loop. timer1 drives a 10-second cycle. The buff is added when timer1 reaches 10 with
 * a Target and lasts while timer1 is under 5. It is removed once between 5 and 10; ison limits the
 * removal to a single time per cycle. ATKOfSkill reads the same timer to add half-attack hits
 * during the buff window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class XiaoLongNv : Role
{
    float timer1 = 10f, timer3 = 7f, timer5;
    int LastLevel;
    /// <summary>
    /// Starts true, so the removal branch runs only after a buff has been added.
    /// </summary>
    bool ison=true;
    /// <summary>
    /// Whether the running buff added 神雕侠侣's attack, so its removal takes back just that.
    /// </summary>
    bool isFetter;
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
            info.text += "\n<color=blue>玉女心经：</color>古墓派内功，以轻灵见长。每10秒提升自己50%攻速，并且攻击额外造成攻击一半的伤害，持续5秒。";
        }
        if (Level >= 3)
        {
            info.text += "\n<color=blue>玉女素心剑：</color>《玉女心经》中记载的剑法和全真剑法相对。每8秒对指定范围造成攻击X3的伤害。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>玉女素心剑：《玉女心经》中记载的剑法和全真剑法相对。每8秒对指定范围造成攻击X3的伤害。</color>(3星解锁)";
        }
        if (Level >= 5)
        {
            info.text += "\n<color=blue>双手互搏：</color>丐周伯通的独门绝学，一套千古未有之奇的怪功夫。攻击和释放技能50%概率连续释放两次。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>双手互搏：周伯通的独门绝学，一套千古未有之奇的怪功夫。攻击和释放技能50%概率连续释放两次。</color>(5星解锁)";
        }
        if (GM.SelectFetter("杨过"))
        {
            info.text += "\n<color=blue>神雕侠侣：</color>施展玉女心经时额外提供50%攻击力。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>神雕侠侣：施展玉女心经时额外提供50%攻击力。</color>(和杨过同时出场解锁)";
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
        if (Level >= 1)
        {
            // timer1 is reset to 0 when the buff starts, so a value up to 5 means the buff is
            // running. At the start timer1 is 10, so no extra hit is dealt.
            if (timer1 <= 5f)
            {
                if (Target != null)
                {
                    TargetH.SetHP(this, (int)(AllATK() * 0.5f), false);
                }
            }
        }
        if (Level >= 5)
        {
            // a is 0 to 3, so a < 2 is a 50% chance of a second full-attack hit.
            int a = UnityEngine.Random.Range(0, 4);
            if (a < 2)
            {
                TargetH.SetHP(this, AllATK(), false);
            };
        }
    }

    protected override void AutoOfSkill()
    {
        base.AutoOfSkill();
        if (Level >= 1)
        {
            timer1 += Time.deltaTime;
            // Removes the speed and pairing attack bonus once per cycle, the pairing bonus only if
            // it was added, whether or not 杨过 is still on the field.
            if (timer1>=5f&&timer1<10f)
            {
                if (ison)
                {
                AddATKspeed -= 0.5f;
                // For example, with AddATKspeed back at 0 the interval returns to 1 second.
                AttackInterval = 1f / (1 + AddATKspeed);
                    if (isFetter)
                    {
                        AddATK -= 0.5f;
                    }
                    ison = false;
                }
            }
            // timer1 starts at 10, so the first buff is added as soon as a Target exists. While
            // there is none, timer1 keeps growing and the buff stays off.
            if (timer1>=10f)
            {
                if (Target != null)
                {
                    timer1 = 0;
                    ison = true;
                    AddATKspeed += 0.5f;
                    AttackInterval = 1f / (1 + AddATKspeed);
                    // The pairing is checked at each start, so the extra attack follows whether
                    // the 杨过 check holds at that moment.
                    isFetter = GM.SelectFetter("杨过");
                    if (isFetter)
                    {
                        AddATK += 0.5f;
                    }
                }
            }
        }
        if (Level >= 3)
        {
            timer3 += Time.deltaTime;
            // timer3 starts at 7, so the first cast comes about 1 second after a Target is
            // available, then every 8 seconds.
            if (timer3 >= 8f)
            {
                if (Target != null)
                {
                    timer3 = 0;
                    LookAtTarget();
                    GameObject obj = Instantiate(Resources.Load<GameObject>("玉女剑法Skill"), Target.transform.position, Quaternion.identity);
                    obj.GetComponent<Skill>().Atk = AllATK() * 3;
                    obj.GetComponent<Skill>().Role = this;
                    if (Level >= 5)
                    {
                        // a 0-to-3 roll under 2 gives a 50% chance of the delayed recast.
                        int random = UnityEngine.Random.Range(0, 4);
                        if (random < 2)
                        {
                            StartCoroutine(YuNvJianFa());
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// The second cast, 1 second later, is aimed at whatever Target is at that moment, and is lost
    /// when there is none.
    /// </summary>
    IEnumerator YuNvJianFa()
    {
        yield return new WaitForSeconds(1f);
        if (Target == null)
        {
            yield break;
        }
        LookAtTarget();
        GameObject obj = Instantiate(Resources.Load<GameObject>("玉女剑法Skill"), Target.transform.position, Quaternion.identity);
        obj.GetComponent<Skill>().Atk = AllATK() * 3;
        obj.GetComponent<Skill>().Role = this;
    }
    public override void Test()
    {
    }
}
