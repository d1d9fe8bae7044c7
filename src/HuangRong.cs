/*
 * Gives 黄蓉 her level-gated skills and her pairing buff, on top of the shared Role loop. Each
 * frame, Update runs the base loop and then ShowOnceSkill, which applies the level-5 stat bonus on
 * the frame Level changes to 5. ATKOfSkill adds a chance-based projectile to each attack.
 * AutoOfSkill runs the timed staff strike and the ally buff. The buff is tracked through the
 * "黄蓉鼓舞" state tag on each ally, so the grant in AutoOfSkill and the removal in OnDestroy stay
 * paired.
 */
using UnityEngine;

public class HuangRong : Role
{
    float timer1 = 10f, timer3 = 15f, distance5 = 1;
    float timerState = 1f;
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
            info.text += "\n<color=blue>落英神剑掌：</color>出掌凌厉如剑，招数繁复奇幻。攻击时20%概率向前方发射剑形掌风造成伤害攻击力X1.5。";
        }
        if (Level >= 3)
        {
            info.text += "\n<color=blue>打狗棒法：</color>丐帮帮主代代相传的武功，棒影飞舞，神龙夭矫，如流星赶月。每10秒对前方挥出棒击，造成攻击力X3的伤害。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>打狗棒法：丐帮帮主代代相传的武功，棒影飞舞，神龙夭矫，如流星赶月。每10秒对前方挥出棒击，造成攻击力X3的伤害。</color>(3星解锁)";
        }
        if (Level >= 5)
        {
            info.text += "\n<color=blue>九阴真经：</color>道家武功最高境界的著作，包罗万象威力无穷。提升25%的攻击速度和攻击力。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>九阴真经：道家武功最高境界的著作，包罗万象威力无穷。提升25%的攻击速度和攻击力。</color>(5星解锁)";
        }
        if (GM.SelectFetter("郭靖"))
        {
            info.text += "\n<color=blue>英雄夫妇：</color>鼓舞在场所有队友提升15%攻击力。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>英雄夫妇：鼓舞在场所有队友提升15%攻击力。</color>(和郭靖同时出场解锁)";
        }
        RectTransform rect = info.GetComponent<RectTransform>();
        // Integer division sets the height: 30 per 18 characters, plus 4 rows. For example, 180
        // characters give (10 + 4) * 30 = 420.
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, (info.text.Length / 18 + 4) * 30);//设置描述框大小
    }
    protected override void ShowOnceSkill()
    {
        // Comparing with LastLevel makes the bonus run only on the frame Level changes, not on
        // every frame.
        if (LastLevel != Level)
        {
            if (Level == 5)
            {
                AddATKspeed += 0.25f;
                // The interval is recomputed from the new total. For example, AddATKspeed 0.25
                // gives 1 / 1.25 = 0.8 seconds.
                AttackInterval = 1f / (1 + AddATKspeed);
                AddATK += 0.25f;
                ShowRoleInfo();
            }
            LastLevel = Level;
        }
    }
    protected override void ATKOfSkill()
    {
        base.ATKOfSkill();
        MasterHealth TargetH = Target.GetComponent<MasterHealth>();
        if (Level >= 1)
        {
            // Random.Range with ints excludes the upper bound, so a is 0 to 4 and a < 1 is one
            // chance in five.
            int a = Random.Range(0, 5);
            if (a < 1)
            {
                GameObject obj = Instantiate(Resources.Load<GameObject>("落英神剑掌Skill"), transform.position + new Vector3(0, 1, 0), Quaternion.Euler(transform.GetChild(0).eulerAngles));
                // The result is truncated to int, so 101 attack gives 151.
                obj.GetComponent<Skill>().Atk = (int)(AllATK() * 1.5f);
                obj.GetComponent<Skill>().Role = this;
            };
        }
    }
    protected override void AutoOfSkill()
    {
        base.AutoOfSkill();
        if (GM.SelectFetter("郭靖"))
        {
            timerState += Time.deltaTime;
            // timerState starts at 1, so the first pass runs on the first frame. After that,
            // allies are checked once a second, which also covers allies added to GM.Role later.
            if (timerState >= 1f)
            {
                timerState = 0;
                for (int i = 0; i < GM.Role.Count; i++)
                {
                    Role roleHealth = GM.Role[i].GetComponent<Role>();
                    // The tag keeps repeated passes from stacking the 0.15 bonus on the same ally.
                    if (!roleHealth.IsHaveState("黄蓉鼓舞"))
                    {
                        roleHealth.States.Add("黄蓉鼓舞");
                        roleHealth.AddATK += 0.15f;
                    }
                }
            }   
        }
        else
        {
            // 郭靖 has left the field: the allies give the buff back, as when 黄蓉 leaves.
            OnDestroy();
        }
        if (Level >= 3)
        {
            timer1 += Time.deltaTime;
            // timer1 starts at 10 and keeps growing while there is no Target, so the strike fires
            // as soon as a target is present.
            if (timer1 >= 10f)
            {
                if (Target != null)
                {
                    timer1 = 0;
                    LookAtTarget();
                    GameObject obj = Instantiate(Resources.Load<GameObject>("打狗棒法Skill"), transform.position, Quaternion.identity);
                    // This is set after LookAtTarget, so the strike points the way the hero faces
                    // after turning.
                    obj.transform.forward = self.forward;
                    obj.GetComponent<Skill>().Atk = AllATK() * 3;
                    obj.GetComponent<Skill>().Role = this;
                }               
            }
        }
    }
    public override void Test()
    {
    }
    /// <summary>
    /// Removes the attack bonus from every ally still carrying the tag, so the buff does not
    /// outlive this hero, nor 郭靖's presence.
    /// </summary>
    private void OnDestroy()
    {
        for (int i = 0; i < GM.Role.Count; i++)
        {
            if (GM.Role[i].gameObject != null)
            {
                Role roleHealth = GM.Role[i].GetComponent<Role>();
                if (roleHealth.IsHaveState("黄蓉鼓舞"))
                {
                    roleHealth.RemoveState("黄蓉鼓舞");
                    roleHealth.AddATK -= 0.15f;
                }
            }
        }
    }
}
