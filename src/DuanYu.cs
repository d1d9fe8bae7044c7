/*
 * A role that gets a one-time attack-speed boost and an attack bonus that grows at random up to a
 * cap. It also fires fans of six projectiles, either on a 10-second timer or, while a bonded role
 * is present, by chance on attack. Update runs the base frame logic and then the level check.
 * ShowRoleInfo rebuilds the card text, and its locked lines change as level and bonds change.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DuanYu : Role
{
    /// <summary>
    /// One color per projectile of a six-shot fan, indexed by shot number.
    /// </summary>
    private Color[] _colors =
    {
        Color.red, new Color(1,0.4f,0f), Color.yellow, Color.green, Color.cyan, new Color(1, 0, 1)
    };

    /// <summary>
    /// Starting at 10 lets the first volley fire on the first frame at level 5 when there is a
    /// target.
    /// </summary>
    private float timer5 = 10;
    private int LastLevel;
    /// <summary>
    /// Attack gained from the random drain, mirrored into ExtraATK.
    /// </summary>
    private int skillATK;

    /// <summary>
    /// Passed to GM.SelectFetter to decide between the 600 cap and the 400 cap.
    /// </summary>
    private string[] names = { "虚竹", "乔峰" };
    private int skillMax = 400;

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
        // Each feature line is blue when unlocked and grey with its unlock condition when locked;
        // the level 1 line is appended only once it is unlocked.
        if (Level >= 1)
        {
            info.text += "\n<color=blue>凌波微步：</color>增加自己50%的攻速。";
        }
        if (Level >= 3)
        {
            info.text += "\n<color=blue>北冥神功：</color>攻击时25%概率吸取5点攻击。(上限400)";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>北冥神功：攻击时25%概率吸取5点攻击。(上限400)</color>(3星解锁)";
        }
        if (Level >= 5)
        {
            info.text += "\n<color=blue>六脉神剑：</color>每隔10秒发射六道剑气每道伤害:攻击X1。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>六脉神剑：每隔10秒发射六道剑气每道伤害:攻击X1。</color>(5星解锁)";
        }
        if (GM.SelectFetter("王语嫣"))
        {
            info.text += "\n<color=blue>神仙眷侣：</color>领悟六脉神剑后，攻击时10%概率发射六道剑气每道伤害:攻击X1。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>神仙眷侣：领悟六脉神剑后，攻击时10%概率发射六道剑气每道伤害:攻击X1。</color>(和王语嫣同时出场解锁)";
        }
        if (GM.SelectFetter(names))
        {
            info.text += "\n<color=blue>兄弟情深：</color>北冥神功吸取攻击力上限变为600。";
        }
        else
        {
            info.text += "\n<color=#C6C6C6>兄弟情深：北冥神功吸取攻击力上限变为600。</color>(和虚竹、乔峰同时出场解锁)";
        }
        RectTransform rt = info.GetComponent<RectTransform>();
        rt.sizeDelta = new Vector2(rt.sizeDelta.x, (info.text.Length / 18 + 4) * 30);
    }

    protected override void ShowOnceSkill()
    {
        // This runs every frame but acts only when Level differs from the last value seen. The
        // speed bonus is therefore added once, and only when Level changes to exactly 1. From a
        // zero bonus the interval becomes 1 / 1.5, about 0.667.
        if (LastLevel != Level)
        {
            //凌波微步
            if (Level == 1)
            {
                AddATKspeed += 0.5f;
                AttackInterval = 1 / (1 + AddATKspeed);
            }

            LastLevel = Level;
        }
    }


    protected override void ATKOfSkill()
    {
        base.ATKOfSkill();
        // skillMax follows the brothers on the field before the bonus is checked against it, and
        // ExtraATK is unwound and re-added so it holds only the current skillATK.
        if (Level >= 3)
        {
            ExtraATK -= skillATK;
            if (GM.SelectFetter(names))
            {
                skillMax = 600;
            }
            else
            {
                skillMax = 400;
                // Losing the bond trims a bonus above 400 back to 400, for example 550 becomes
                // 400.
                if (skillATK >= 400)
                {
                    skillATK = 400;
                }
            }
            if (skillATK < skillMax)
            {
                // Integer Random.Range excludes 4, giving 0 to 3, so only 0 grants 5 points: a 1
                // in 4 chance. Because the bonus grows in steps of 5 it lands exactly on the cap,
                // for example 395 becomes 400.
                var x = Random.Range(0, 4);
                skillATK += x < 1 ? 5 : 0;//概率0.25
            }
            ExtraATK += skillATK;
        }
        // Random.Range(0,10) < 1 is a 1 in 10 chance, checked on each attack at level 5.
        if(Level == 5 && Random.Range(0,10) < 1 && GM.SelectFetter("王语嫣"))
        {
            for(int i = 0;i < 6; i++)
            {
                // The prefab name is this object's name without "(Clone)" plus "Skill". Shots
                // spawn 1 unit up, yawed -25 + i*10 degrees from child 0: -25, -15, -5, 5, 15 and
                // 25.
                GameObject obj = Instantiate(Resources.Load<GameObject>(transform.name.Replace
                    ("(Clone)", "") + "Skill"),
                                    transform.position + new Vector3(0f, 1f, 0f),
                                    Quaternion.Euler(transform.GetChild(0).eulerAngles + new Vector3(0, -25+i*10, 0)));
                obj.GetComponent<HighlightableObject>().ConstantOn(_colors[i]);
                obj.GetComponent<Skill>().Atk = AllATK();
                obj.GetComponent<Skill>().Role = this;
            }
        }
    }

    protected override void AutoOfSkill()
    {
        base.AutoOfSkill();
        if(Level == 5)
        {
            // The timer runs only at level 5. Past 10 seconds it waits until there is a target,
            // and it resets to 0 when it fires.
            timer5 += Time.deltaTime;
            if(timer5 >= 10 && Target != null)
            {
                timer5 = 0;
                LookAtTarget();
                for (int i = 0; i < 6; i++)
                {
                    GameObject obj = Instantiate(Resources.Load<GameObject>(transform.name.Replace
                        ("(Clone)", "") + "Skill"),
                                        transform.position + new Vector3(0f, 1f, 0f),
                                        Quaternion.Euler(transform.GetChild(0).eulerAngles + new Vector3(0, -25 + i * 10, 0)));
                    obj.GetComponent<HighlightableObject>().ConstantOn(_colors[i]);
                    obj.GetComponent<Skill>().Atk = AllATK();
                    obj.GetComponent<Skill>().Role = this;
                }
            }
        }
    }

    public override void Test()
    {
    }

}
