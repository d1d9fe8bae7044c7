/*
 * Tracks a monster's health and armor and handles its death. GameManger.CreateMaster sets MaxHP,
 * armor and Money before Start copies MaxHP into CurrentHP. SetHP then applies each hit, credits
 * the attacking Role's DPS and, on death, runs the callbacks, pays the bounty, removes the monster
 * from GameManger.Masters and destroys it. SetArmor lowers armor for a time that Update counts
 * down, and clicking the monster selects it and shows its stats in the shared role-info label.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MasterHealth : MonoBehaviour
{
    public int MaxHP = 100;
    public int CurrentHP = 100;
    /// <summary>
    /// 默认护甲为1，护甲低于0会扣血
    /// </summary>
    public float armor = 1;
    /// <summary>
    /// Timed armor change, negative while a SetArmor reduction is running.
    /// </summary>
    public float AddArmor;
    public int Money = 20;
    private Slider _sliderHP;
    private Text info;
    /// <summary>
    /// One-shot death callback set by CreateMaster and cleared after it runs.
    /// </summary>
    public Action Action;
    public List<string> States = new List<string>();
    GameManger GM;
    /// <summary>
    /// Size of the running reduction, added back when it ends.
    /// </summary>
    private int tempArmor;
    private float armortimer;
    private float ArmorTime;
    void Start()
    {
        _sliderHP = GetComponentInChildren<Slider>();
        GM = GameManger.Instance;
        info = GM._RoleInfo;
        CurrentHP = MaxHP;
    }
    /// <summary>
    /// Applies ATK to this monster, in full when isReal and otherwise reduced by armor; KillAction
    /// runs if this hit kills.
    /// </summary>
    public void SetHP(Role role, int ATK, bool isReal = false, Action KillAction = null)
    {
        // A monster killed earlier in this frame waits for its deferred Destroy: a later hit pays no
        // second bounty and runs no callback again.
        if (CurrentHP <= 0)
        {
            return;
        }
        int tempHurt = 0;
        if (isReal)
        {
            tempHurt = ATK;
        }
        else
        {
            //按护甲减伤，取整
            tempHurt = (int)(ATK * (1 - (armor + AddArmor) / (100 + armor + AddArmor)));
        }
        // Armor example: ATK 100 with armor 20 gives 100*(1-20/120) = 83; with AddArmor -30 the
        // sum is -10, and 100*(1+10/90) gives 111.
        CurrentHP -= tempHurt;
        role.DPS += tempHurt;
        if (CurrentHP <= 0)
        {
            CurrentHP = 0;
            if (Action != null)
            {
                Action();
                Action = null;
            }
            if (KillAction != null)
            {
                KillAction();
            }
            // The bounty is Money plus -5 to 5, since int Random.Range excludes 6: Money 20 pays
            // 15 to 25 gold.
            int randomMoney = UnityEngine.Random.Range(-5, 6);
            GM.ChangeMoney(-Money - randomMoney);
            GM.Masters.Remove(this.gameObject);
            if (GM.CurrentRole == this.transform)
            {
                info.text = "";
            }
            Destroy(this.gameObject);
        }
        // A negative ATK raises CurrentHP, and this clamp keeps it at MaxHP.
        if (CurrentHP >= MaxHP)
        {
            CurrentHP = MaxHP;
        }
        _sliderHP.value = (float)CurrentHP / MaxHP;
        
        // The fill turns red at half health and is not set back.
        if(_sliderHP.value <= 0.5f)
        {
            _sliderHP.fillRect.GetComponent<Image>().color = Color.red;
        }
    }
    /// <summary>
    /// 显示角色信息
    /// </summary>
    protected void ShowRoleInfo()
    {
        // Only the sign of AddArmor changes the text: a nonzero change is appended in red.
        if (AddArmor > 0)
        {
            info.text = "姓名：" + transform.name.Replace("(Clone)", "") + "\n血量：" + CurrentHP + "/" + MaxHP + "\n护甲：" + armor + "<color=red>" + AddArmor + "</color>";
        }
        else if(AddArmor == 0)
        {
            info.text = "姓名：" + transform.name.Replace("(Clone)", "") + "\n血量：" + CurrentHP + "/" + MaxHP + "\n护甲：" + armor;
        }
        else if (AddArmor < 0)
        {
            info.text = "姓名：" + transform.name.Replace("(Clone)", "") + "\n血量：" + CurrentHP + "/" + MaxHP + "\n护甲：" + armor + "<color=red>" + AddArmor + "</color>";
        }
        RectTransform rectT = info.GetComponent<RectTransform>();
        rectT.sizeDelta = new Vector2(rectT.sizeDelta.x, 200);
        // Hides the sell and equipment buttons, which belong to units.
        GM.SetableRoleInfo(false);
    }
    /// <summary>
    /// 是否有该状态方法
    /// </summary>
    /// <param name="state"></param>
    /// <returns></returns>
    public bool IsHaveState(string state)
    {
        for(int i = 0; i < States.Count; i++)
        {
            if(state == States[i])
            {
                return true;
            }           
        }
        return false;
    }
    /// <summary>
    /// 移除状态
    /// </summary>
    /// <param name="state"></param>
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
    /// <summary>
    /// 获取护甲状态,攻防
    /// </summary>
    /// <param name="Armor"></param>
    /// <param name="time"></param>
    public void SetArmor(int Armor,float time)
    {
        // Only one timed change is tracked. A change still running is restored before the new one
        // replaces tempArmor.
        if (armortimer <= ArmorTime)
        {
            AddArmor += tempArmor;
        }
        // Example: SetArmor(10, 3) lowers AddArmor by 10, and Update adds the 10 back once 3
        // seconds have passed.
        tempArmor = Armor;
        AddArmor -= tempArmor;
        ArmorTime = time;
        armortimer = 0;
    }
    #region 角色血量
    private void OnMouseDown()
    {
        ShowRoleInfo();
        GM.SetCurrentRole(transform);
    }
    private void Update()
    {
        // Refreshes the label every frame while selected, so the shown HP stays current.
        if (GM.CurrentRole == transform)
        {
            ShowRoleInfo();
        }
        // Counts only while a change is running; the step past ArmorTime restores the armor once,
        // and the condition then stays false until the next SetArmor.
        if(armortimer <= ArmorTime)
        {
            armortimer += Time.deltaTime;
            if(armortimer > ArmorTime)
            {
                AddArmor += tempArmor;
            }
        }
    }
    #endregion
}
