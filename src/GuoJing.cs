/*
 * A role with a one-time speed and attack boost at level 1 and a 50% extra hit on attacks from
 * level 5. From level 3 it fires a coroutine volley of 18 projectiles every 20 seconds. While a
 * bonded role is present it also gains attack per kill. Update runs the base logic and the level
 * check. AutoOfSkill advances the volley timer by frame time and sets the kill hook.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuoJing : Role
{
    private float timer1 = 10f;
    /// <summary>
    /// Starting at 18 makes the first volley fire about 2 seconds after the timer first runs with a
    /// target.
    /// </summary>
    private float timer3 = 18f;

    private int LastLevel;
    private List<Vector3> pos = new List<Vector3>();
    private Vector3 forward;

    /// <summary>
    /// Attack gained from kills, mirrored into ExtraATK.
    /// </summary>
    private int KillATK;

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
        base.ShowRoleInfo();
        if (Level >= 1)
        {
            info.text += "\n<color=blue>九阴真经：</color>道家武功最高境界的著作，包罗万象威力无穷。提升25%的攻击速度和基础攻击力。";
        }
        if (Level >= 3)
        {
            info.text += "\n<color=blue>降龙十八掌：</color>丐帮镇帮神功，外门武学中的巅峰绝诣。每20秒掌力挥出十八条飞龙每条造成攻击力一半的伤害。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>降龙十八掌：丐帮镇帮神功，外门武学中的巅峰绝诣。每20秒掌力挥出十八条飞龙每条造成攻击力一半的伤害。</color>(3星解锁)";
        }
        if (Level >= 5)
        {
            info.text += "\n<color=blue>双手互搏：</color>丐周伯通的独门绝学，一套千古未有之奇的怪功夫。攻击和释放技能50%概率连续释放两次。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>双手互搏：周伯通的独门绝学，一套千古未有之奇的怪功夫。攻击和释放技能50%概率连续释放两次。</color>(5星解锁)";
        }
        if (GM.SelectFetter("黄蓉"))
        {
            info.text += "\n<color=blue>英雄夫妇：</color>越战越勇，杀敌增加5点攻击力(上限300)。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>英雄夫妇：越战越勇，杀敌增加5点攻击力(上限300)。</color>(和黄蓉同时出场解锁)";
        }
        RectTransform rt = info.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, (info.text.Length / 18 + 4) * 30);
    }

    protected override void ShowOnceSkill()
    {
        // This acts once per Level change and only for Level 1. From zero bonuses the interval
        // becomes 1 / 1.25 = 0.8, and the info text is rebuilt.
        if(LastLevel != Level)
        {
            //九阴真经
            if (Level == 1)
            {
                AddATKspeed += 0.25f;
                AttackInterval = 1 / (1 + AddATKspeed);
                AddATK += 0.25f;
                ShowRoleInfo();
            }

            LastLevel = Level;
        }
    }

    protected override void ATKOfSkill()
    {
        base.ATKOfSkill();
        var master = Target.GetComponent<MasterHealth>();
        // Range(0,4) < 2 covers 2 of 4 values, a 50% chance of a second hit for AllATK.
        if (Level >= 5 && Random.Range(0,4) < 2)
        {
            master.SetHP(this, AllATK(),false,null);
        }
    }

    protected override void AutoOfSkill()
    {
        base.AutoOfSkill();
        if (GM.SelectFetter("黄蓉"))
        {
            // The hook is reassigned on every call, so the kill bonus stops once the bonded role
            // is gone.
            KillAction = KillMonster;
        }
        else
        {
            KillAction = null;
        }
        if(Level >= 3)
        {
            timer3 += Time.deltaTime;
            if(timer3 >= 20f && Target != null)
            {
                timer3 = 0;
                StartCoroutine(XiangLongShiBaZhang());
            }
        }
    }

    IEnumerator XiangLongShiBaZhang(bool ison = true)
    {
        if(Target != null)
        {
            LookAtTarget();
        }
        pos.Clear();
        // Three spawn lanes sit 3 units behind, at -1.5, 0 and +1.5 to the side.
        pos.Add(self.position - self.forward.normalized * 3f - self.right.normalized * 1.5f);
        pos.Add(self.position - self.forward.normalized * 3f - self.right.normalized * 0f);
        pos.Add(self.position - self.forward.normalized * 3f + self.right.normalized * 1.5f);
        // Facing is captured once, so every projectile flies in the opening direction even if the
        // role turns during the 6-second run (6 waves of 3 × 0.25 s, plus 0.25 s per wave).
        forward = self.forward;
        for (int i = 0; i < 6; i++)
        {
            for(int j = 0; j < 3; j++)
            {
                float x = Random.Range(-1.5f, 1.5f);
                GameObject obj = Instantiate(Resources.Load<GameObject>("降龙十八掌Skill"), pos[j] + self.right.normalized*x, Quaternion.Euler(self.forward));
                obj.transform.forward = forward;
                // The cast truncates, so an AllATK of 301 gives 150.
                obj.GetComponent<Skill>().Atk = (int)(AllATK() * 0.5f);
                obj.GetComponent<Skill>().Role = this;
                obj.GetComponent<HighlightableObject>().ConstantOn(Color.yellow);

                yield return new WaitForSeconds(0.25f);
            }
            yield return new WaitForSeconds(0.25f);
        }
        // The repeat passes false so it cannot chain again.
        if(Level >= 5 && ison && Random.Range(0,4)<2)
        {
            StartCoroutine(XiangLongShiBaZhang(false));
        }
    }

    private void KillMonster()
    {
        // The bonus grows by 5 per kill up to 300. ExtraATK is unwound and re-added so it carries
        // only the current bonus; 295 becomes 300, then nothing changes.
        if(KillATK < 300)
        {
            ExtraATK -= KillATK;
            KillATK += 5;
            ExtraATK += KillATK;
        }
    }

    public override void Test()
    {
        if(GM.SelectFetter("黄蓉"))
        {
            KillMonster();
        }
    }

}
