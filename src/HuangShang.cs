using UnityEngine;

/// <summary>
/// Huang Shang: +10 attack for each wave reached, +25% attack speed and attack at level 3, and at
/// level 5 a claw every 8 s that kills the weakened.
/// </summary>
public class HuangShang : Role
{
    float timer5 = 8f;
    int LastLevel;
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
    protected override void ShowRoleInfo()
    {
        base.ShowRoleInfo();//描述
        if (Level >= 1)
        {
            info.text += "\n<color=blue>万寿道藏：</color>中国道教史上重要道藏之一。增加当前游戏波数X10的攻击力。";
        }
        if (Level >= 3)
        {
            info.text += "\n<color=blue>九阴真经：</color>道家武功最高境界的著作，包罗万象威力无穷。提升25%的攻击速度和攻击力。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>九阴真经：道家武功最高境界的著作，包罗万象威力无穷。提升25%的攻击速度和攻击力。</color>(3星解锁)";
        }
        if (Level >= 5)
        {
            info.text += "\n<color=blue>九阴神爪：</color>五指发劲，无坚不破，摧敌首脑，如穿腐土。每8秒对前方范围造成攻击力X3的伤害，若敌人生命低于15%则秒杀。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>九阴神爪：五指发劲，无坚不破，摧敌首脑，如穿腐土。每8秒对前方范围造成攻击力X3的伤害，若敌人生命低于15%则秒杀。</color>(5星解锁)";
        }
        RectTransform rect = info.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(rect.sizeDelta.x, (info.text.Length / 18 + 4) * 30);//设置描述框大小
    }
    protected override void ShowOnceSkill()
    {
        if (LastLevel != Level)
        {
            //九阴真经
            if (Level == 3)
            {
                AddATKspeed += 0.25f;
                AttackInterval = 1f / (1 + AddATKspeed);
                AddATK += 0.25f;
            }
            LastLevel = Level;
            ShowRoleInfo();
        }
    }
    protected override void AutoOfSkill()
    {
        base.AutoOfSkill();
        //万寿道藏：the old bonus is taken off and the current wave's is added, so ExtraATK holds it once.
        if (skillATK != GM.Level * 10)
        {
            ExtraATK -= skillATK;
            skillATK = GM.Level * 10;
            ExtraATK += skillATK;
        }
        if (Level >= 5)
        {
            timer5 += Time.deltaTime;
            if (timer5 >= 8f && Target != null)
            {
                timer5 = 0;
                LookAtTarget();
                // 九阴神爪Skill kills the monsters under 15% HP within its range and hits the rest for 3x.
                GameObject obj = Instantiate(Resources.Load<GameObject>("九阴神爪Skill"), Target.transform.position, Quaternion.identity);
                obj.GetComponent<Skill>().Atk = AllATK() * 3;
                obj.GetComponent<Skill>().Role = this;
            }
        }
    }
    public override void Test()
    {
    }
}
