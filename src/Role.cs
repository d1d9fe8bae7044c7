/*
 * Abstract base for every hero. Each frame Update picks an enemy in range when none is held and,
 * while isAttack is set, turns toward it, runs the attack timer and calls the per-frame skill
 * hook. A hit lands partway through the attack animation, then the on-hit hook runs. Subclasses
 * extend both hooks and the info text and call the base versions so equipment effects still apply.
 * Attack is computed on demand from level, percentage and flat bonuses; equipment adds or removes
 * these bonuses and can tag every hero with a shared state.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;


public abstract class Role : MonoBehaviour
{
    public int ATK=100;
    public int ATKspeed = 1;
    public float AttackDistance = 3;
    /// <summary>
    /// Percentage bonus: 0.15 means +15% of ATK in AllATK.
    /// </summary>
    public float AddATK;
    public int Level = 1;
    [HideInInspector]
    public System.Action KillAction;
    [Range(1,3)]
    public int Rare = 1;
    public List<string> States = new List<string>();


    [HideInInspector]
    public int startATK = 100;
    [HideInInspector]
    public BoxInfo Equip = new BoxInfo("","",0,0);
    public GameObject[] LevelImage;

    public float AddATKspeed;
    public bool isAttack;
    public int DPS;
    /// <summary>
    /// Flat attack added after the percentage bonus. Equipment and hero skills add to it and later
    /// subtract their own share.
    /// </summary>
    public int ExtraATK;
    /// <summary>
    /// Seconds per attack, 1 / (1 + AddATKspeed): an AddATKspeed of 0.5 gives about 0.667.
    /// </summary>
    protected float AttackInterval ;
    protected Text info;
    protected float timer;
    /// <summary>
    /// The first child: the model that turns to face targets and carries the Animator.
    /// </summary>
    protected Transform self;
    protected GameObject Target;
    protected GameManger GM;
    protected bool isReal;
    private int addATK;

    private Animator ani;

    public abstract void Test();

    protected  virtual void Start()
    {
        GM = GameManger.Instance;
        GM.SetCurrentRole(this.transform);
        isAttack = false;
        AttackInterval =1.0f/ (1 + AddATKspeed);
        this.transform.GetChild(0).gameObject.SetActive(false);
        ani = this.transform.GetChild(0).GetComponent<Animator>();
        info = GameManger.Instance._RoleInfo;
        startATK = ATK;
        self = transform.GetChild(0);
    }


    /// <summary>
    /// Shared by the equipment tick and the role-state tick, each one second long. Starting at 1
    /// makes the first tick run at once.
    /// </summary>
    private float timerState=1;
    protected virtual void OnMouseDown()
    {
        // Clicking selects this hero and clears CurrentEquip, which makes Update rebuild its info
        // every frame.
        GM.SetCurrentRole(this.transform);
        GM.CurrentEquip = "";
        GM.SetableRoleInfo(true);
    }

    public void SetLevel()
    {
        // Level still rises above 5, but stats and stars change only up to 5.
        Level++;
        if(Level<=5)
        {
            // Each level after the first adds half the base: a base of 100 gives 150 at Level 2
            // and 300 at Level 5.
            ATK = startATK + (int)((Level - 1) *startATK *0.5f);

            // LevelImage needs one entry per star up to 5. Each lit star pulses to twice its size
            // and back over 0.6 seconds.
            for (int i = 0; i < Level; i++)
            {
                LevelImage[i].SetActive(true);
              Sequence seq=DOTween.Sequence();
                seq.Append(LevelImage[i].transform.DOScale(Vector3.one*2,0.3f));
                seq.Append(LevelImage[i].transform.DOScale(Vector3.one, 0.3f));
            }
            ShowOnceSkill();
            ShowRoleInfo();
        }
    }


    protected virtual void ShowRoleInfo()
    {
        AttackInterval = 1.0f / (1 + AddATKspeed);
        // The speed shown is 1 / AttackInterval, which equals 1 + AddATKspeed attacks per second.
        info.text = "姓名："+transform.name.Replace("(Clone)", "") + "\n攻击：" + AllATK() + "\n攻速："+ (1.0f / AttackInterval) + "下/每秒";
    }

    protected int AllATK()
    {
        // Worked example: ATK 200, AddATK 0.15 and ExtraATK 10 give (int)230 + 10 = 240.
        return (int)(ATK * (1 + AddATK)) + ExtraATK;
    }




    float lastDis;
    float currentDis;
    /// <summary>
    /// 寻找范围内路程最进的目标
    /// </summary>
    protected void SetAttackTarget()
    {
        if (GM.Masters.Count <= 0)
        {
            Target = null;
    
            return;
        }
        // Seeding with the first enemy's distance means an enemy is taken only if it is within
        // AttackDistance and no farther than Masters[0]. On equal distances the later enemy wins.
        lastDis = Vector3.Distance(this.transform.position, GM.Masters[0].transform.position);
        for (int i = 0; i < GM.Masters.Count; i++)
        {
            currentDis = Vector3.Distance(this.transform.position, GM.Masters[i].transform.position);
            if (currentDis <= AttackDistance && lastDis >= currentDis)
            {
                lastDis = currentDis;
                Target = GM.Masters[i];
            }
        }
        lastDis = 0;
        currentDis = 0;
    }

    bool isATK;
    protected virtual void Update()
    {
        if (Target == null)
        {
            SetAttackTarget();
           
            isATK = false;
        }
        else
        {
            if (isAttack)
            {
               
                // The timer grows each frame, and once it passes the interval Attack is called
                // every frame until the animation reaches the hit point and resets it.
                timer += Time.deltaTime;
                AttackInterval = 1.0f / (1 + AddATKspeed);
                DOLookAtTarget();
                if (timer >= AttackInterval)
                {
                    Attack();
                }       
            }
        }
        // Timed and per-frame skills run whenever isAttack is set, even when there is no target.
        if(isAttack)
        AutoOfSkill();

        if (this.transform == GM.CurrentRole&&GM.CurrentEquip=="")
        {
            ShowRoleInfo();
        }
    }

    /// <summary>
    /// 攻击
    /// </summary>
    protected void Attack()
    {
        if (Target != null && Vector3.Distance(this.transform.position, Target.transform.position) <= AttackDistance)
        {
            AnimatorStateInfo info = ani.GetCurrentAnimatorStateInfo(0);
            // Animation speed matches the attack rate: an interval of 0.5 seconds plays the
            // animation at 2x.
            ani.speed = 1.0f / AttackInterval;
            // isATK stops the animation flag from being set again on every frame of the same
            // swing.
            if (!isATK)
            {
                isATK = true;
                ani.SetBool("Attack", true);
            }

            // Damage lands once the Attack state is 40% through, and the flags reset so the next
            // swing can start.
            if (info.normalizedTime >= 0.4f&&info.IsName("Attack"))
            {
                timer = 0;
                isATK = false;
                ani.SetBool("Attack", false);

                if (Target != null)
                {
                    Target.GetComponent<MasterHealth>().SetHP(this, AllATK(), isReal, KillAction);
                    ATKOfSkill();
                }
            }
        }
        else
        {
            // When the target has left range, clearing it makes the next Update pick a new one, and
            // the swing that had begun stops.
            Target = null;
            ani.SetBool("Attack", false);
        }
    }

    /// <summary>
    /// 布尔类型
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    public bool IsHaveState(string state)
    {
        for (int i = 0; i < States.Count; i++)
        {
            if (state==States[i])
            {
                return true;
            }
        }
        return false;
    }


    public void RemoveState(string state)
    {
        for (int i = 0; i < States.Count; i++)
        {
            if (state == States[i])
            {
                States.Remove(state);
            }
        }
    }
    #region 角色方法
    /// <summary>
    /// 对准目标
    /// </summary>
    protected void DOLookAtTarget()
    {
        if (Target == null)
        {
            return;
        }
        // The target's height is replaced by the model's own, so the 0.4-second tween turns the
        // model only horizontally.
        Vector3 pos = new Vector3(Target.transform.position.x, self.position.y, Target.transform.position.z);
        self.DOLookAt(pos, 0.4f, AxisConstraint.None);
    }
    /// <summary>
    /// 对准目标
    /// </summary>
    protected void LookAtTarget()
    {
        if (Target == null)
        {
            return;
        }
        self.LookAt(Target.transform);
        self.localEulerAngles = new Vector3(0, self.localEulerAngles.y, 0);
    }
    /// <summary>
    /// 获得装备
    /// </summary>
    /// <param name="boxInfo"></param>
    public void GetEquipment( BoxInfo boxInfo)
    {
        Equip.Name = boxInfo.Name;
        Equip.Info = boxInfo.Info;
        Equip.ATK = boxInfo.ATK;
        Equip.ATKspeed = boxInfo.ATKspeed;
        ExtraATK += Equip.ATK;
        AddATKspeed += Equip.ATKspeed;
        AttackInterval = 1.0f / (1 + AddATKspeed);
        ShowRoleInfo();
    }

    /// <summary>
    /// 卸下装备
    /// </summary>
    public void PutDownEquip()
    {
        ExtraATK -= Equip.ATK;
        AddATKspeed -= Equip.ATKspeed;
        AttackInterval = 1.0f / (1 + AddATKspeed);
        // Runs before the fields are cleared, because RemoveEquipSkill switches on Equip.Name.
        RemoveEquipSkill();
        ShowRoleInfo();
        Equip.Name = "";
        Equip.Info = "";
        Equip.ATK = 0;
        Equip.ATKspeed = 0;
    }

    /// <summary>
    /// 攻击装备技能
    /// </summary>
    protected void ATKEquipSkill()
    {
        if (Equip.Name == "")
        {
            return;
        }
       MasterHealth ha = Target.GetComponent<MasterHealth>();
        MasterMove mm = Target.GetComponent<MasterMove>();
        switch (Equip.Name)
        {
            case "打狗棒":
                // Range(0, 5) gives 0 to 4, so 1 hit in 5 stops the target for 0.5 seconds.
                if (UnityEngine.Random.Range(0, 5) < 1)
                {
                    if (Target != null)
                    {
                        mm.SetStopTime(0.5f);
                    }
                }
                break;
            case "真武剑":
                if (UnityEngine.Random.Range(0, 100) < 15)
                {
                    if (Target != null)
                    {
                        // 15% of hits add 5% of the target's maximum HP: a MaxHP of 1000 gives 50.
                        ha.SetHP(this, (int)(ha.MaxHP * 0.05f), false, null);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 攻击装备技能
    /// </summary>
    protected void AutoATKEquipSkill()
    {
        if (Equip.Name == "")
        {
            return;
        }
        switch (Equip.Name)
        {
            case "武穆遗书":
                timerState += Time.deltaTime;
                if (timerState >= 1)
                {
                    timerState = 0;
                    // Each second, every hero without the tag gets it plus 0.15 AddATK. The tag
                    // prevents stacking, and heroes placed later get the bonus within a second.
                    for (int i = 0; i < GM.Role.Count; i++)
                    {
                        Role r = GM.Role[i].GetComponent<Role>();
                        if (!r.IsHaveState("武穆遗书"))
                        {
                            r.States.Add("武穆遗书");
                            r.AddATK += 0.15f;
                        }
                    }
                }
                break;
        }
    }

    protected void AutoATKRoleSkill()
    {
        if (States.Count<=0)
        {
            return;
        }

        // Each of the hero's states picks its skill. 指点 applies the same buff and tag as the
        // equipment case.
        for (int s = 0; s < States.Count; s++)
        switch (States[s])
        {
            case "指点":
                timerState += Time.deltaTime;
                if (timerState >= 1)
                {
                    timerState = 0;
                    for (int i = 0; i < GM.Role.Count; i++)
                    {
                        Role r = GM.Role[i].GetComponent<Role>();
                        if (!r.IsHaveState("武穆遗书"))
                        {
                            r.States.Add("武穆遗书");
                            r.AddATK += 0.15f;
                        }
                    }
                }
                break;
        }
    }

    /// <summary>
    /// 卸下装备技能
    /// </summary>
    public void RemoveEquipSkill()
    {
        switch (Equip.Name)
        {
            case "武穆遗书":
                for (int i = 0; i < GM.Role.Count; i++)
                {
                    Role r = GM.Role[i].GetComponent<Role>();
                    if (r.IsHaveState("武穆遗书"))
                    {
                        print("丢武穆遗书");
                        r.RemoveState("武穆遗书");
                        r.AddATK -= 0.15f;
                    }
                }
                break;
        }
    }
    #endregion


    protected virtual void ShowOnceSkill()
    {

    }
    /// <summary>
    /// 攻击技能
    /// </summary>
    protected virtual void ATKOfSkill()
    {
        ATKEquipSkill();
    }
    /// <summary>
    /// 常驻技能
    /// </summary>
    protected virtual void AutoOfSkill()
    {
        AutoATKEquipSkill();
    }

    
}
