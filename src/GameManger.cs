/*
 * Runs one battle scene: waves of monsters, the player's lives, gold, masonry and population, the
 * selected unit and its equipment, bonds, and the pause and speed controls. Start wires the
 * buttons, reads GameData.GameLevel to set the wave limit and applies bonuses from the save in
 * GameData.Dic, which must already be loaded. GameStart begins a coroutine that spawns a wave,
 * pays a reward, counts down and starts the next, until the limit brings the boss, whose death
 * writes the clear count back through GameData.SetGameData. MasterHealth pays bounties through
 * ChangeMoney and removes dead monsters from Masters. ChangeMoney and ChangeMasonry take a cost,
 * so a negative argument is a gain.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManger : MonoBehaviour
{
    /// <summary>
    /// Shared instance used by MasterHealth and other scripts; the first GameManger to wake sets
    /// it, and later ones do not replace it.
    /// </summary>
    public static GameManger Instance;

    public bool IsPack;

    //设置、继续、退出、加速按钮
    public Button _SetBtn;
    public Button _GoOnBtn;
    public Button _QuitBtn;
    public Button _SpeedUpBtn;
    public GameObject _SetImage;

    //生成地，路径集合
    [Space]
    public Transform _StartPos;
    public Transform[] _Pos;
    public Transform _EquipPos;

    //游戏血量label
    public Text _GameHPInfo;
    public Text _MoneyInfo;
    public Text _MasonryInfo;
    public Text _PeopleInfo;
    public Text _TipInfo;
    public Text _RoleInfo;
    public Text _TimeInfo;
    public Text[] _CardTips;

    //出售人物
    public Button _SellBtn;
    public Button _PutDownBtn;
    public Button _EquipImage;
    /// <summary>
    /// Population in use; ChangePopulace keeps it at or below MaxPopulace when adding.
    /// </summary>
    private int CurrentPopulace;

    //怪物杀死金币数量
    public int KillMonsterAddMoney;
    //每五秒增加的矿物数量
    public int AddMasonry;
    [HideInInspector]
    public int Level;
    //当前人物
    [HideInInspector]
    public Transform CurrentRole;
    [HideInInspector]
    public Transform CurrentCard;
    //当前装备
    [HideInInspector]
    public string CurrentEquip;

    //玩家血量
    private int GameHP = 50;
    //玩家金币
    private int CurrentMoney = 500;
    //玩家矿物
    private int CurrentMasonry = 30;
    /// <summary>
    /// Raised by AddPopulace and by the save-based bonuses in Achievement.
    /// </summary>
    public int MaxPopulace = 4;
    //关卡怪物集合
    public List<GameObject> Masters = new List<GameObject>();
    //拥有的角色
    public List<GameObject> Role = new List<GameObject>();
    /// <summary>
    /// Time scale that the continue button restores; the speed button sets it to 1 or 2.
    /// </summary>
    private int GameSpeed = 1;
    /// <summary>
    /// True while at normal speed; the speed button flips it.
    /// </summary>
    private bool ison = true;
    /// <summary>
    /// Wave number at which the boss spawns instead of a regular wave; set by Ini.
    /// </summary>
    private int MaxGameLevel;
    /// <summary>
    /// Set when lives reach zero, and stops any further wave from starting.
    /// </summary>
    private bool isEnd;
    private Box box;
    /// <summary>
    /// Seconds since the last periodic masonry income.
    /// </summary>
    private float timerMasonry;
    private Texture2D t2d;
    private Texture2D t2dnull;
    /// <summary>
    /// Current tip fade, killed and rebuilt by each ShowTipsInfo so that a new tip restarts the
    /// fade.
    /// </summary>
    Sequence seq;
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }
    void Start()
    {
        // Keeps the device screen on during play.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // Pauses with timeScale 0 and shows the panel with the continue button.
        _SetBtn.onClick.AddListener(delegate
        {
            SettingUp("暂停");
            _GoOnBtn.gameObject.SetActive(true);
        });
        _GoOnBtn.onClick.AddListener(delegate
        {
            // Resumes at the chosen speed, so a 2x setting survives a pause.
            Time.timeScale = GameSpeed;
            _SetImage.SetActive(false);
        });
        _QuitBtn.onClick.AddListener(delegate
        {
            //退出关卡，暂停、结束和通关都把timeScale留在0
            Time.timeScale = 1;
            SceneManager.LoadSceneAsync("Start");
        });
        _SpeedUpBtn.onClick.AddListener(delegate
        {
            // The first press goes to 2x and the second back to 1x; the label shows X2 or X1.
            ison = !ison;
            if (!ison)
            {
                GameSpeed = 2;
            }
            else
            {
                GameSpeed = 1;
            }
            Time.timeScale = GameSpeed;
            _SpeedUpBtn.GetComponentInChildren<Text>().text = "X" + GameSpeed;
        });
        _SellBtn.onClick.AddListener(SellRole);
        _PutDownBtn.onClick.AddListener(PutDownEquip);
        // Switches the panel to equipment mode, with the put-down button in place of sell. If no
        // equipment is chosen yet, the selected unit's equipment becomes CurrentEquip so that
        // PutDownEquip can act on it.
        _EquipImage.onClick.AddListener(delegate
        {
            _PutDownBtn.gameObject.SetActive(true);
            _SellBtn.gameObject.SetActive(false);
            if (CurrentEquip == ""&& CurrentRole.GetComponent<Role>())
            {
                _RoleInfo.text = CurrentRole.GetComponent<Role>().Equip.Info;
                CurrentEquip = CurrentRole.GetComponent<Role>().Equip.Name;
            }
        });

        _MoneyInfo.text = CurrentMoney.ToString();
        _MasonryInfo.text = CurrentMasonry.ToString();
        // Empty-slot icon that SetableRoleInfo uses when a unit has no equipment name.
        t2dnull = Resources.Load<Texture2D>("Icon/Equip/空");
        //初始化关卡最大数量
        Ini();     
        //成就系统,数量增加
        Achievement();
        // Set after Achievement so the label shows any population bonus it added.
        _PeopleInfo.text = "" + CurrentPopulace + "/" + MaxPopulace;
        //初始化羁绊
        AddFetter("郭靖", "黄蓉");
        AddFetter("杨过", "小龙女");
        AddFetter("周芷若", "张无忌");
        AddFetter("张无忌", "张三丰");
        AddFetter("段誉", "王语嫣");
        AddFetter("段誉", "虚竹", "乔峰");
        AddFetter("令狐冲", "任盈盈");
        AddFetter("令狐冲", "杨过", "独孤求败");
    }

    /// <summary>
    /// Freezes the game with timeScale 0 and shows the panel with info; callers hide the continue
    /// button when the pause is final.
    /// </summary>
    private void SettingUp(string info)
    {
        Time.timeScale = 0;
        _SetImage.SetActive(true);
        _SetImage.GetComponentInChildren<Text>().text = info;
    }

    #region 当前人物
    /// <summary>
    /// Clears CurrentEquip only when another object is selected, so clicking the same unit again
    /// keeps the equipment choice.
    /// </summary>
    public void SetCurrentRole(Transform t)
    {
        if (CurrentRole != t)
        {
            CurrentRole = t;
            CurrentEquip = "";
        }
    }
    #endregion

    #region 出售人物方法
    /// <summary>
    /// Sells the selected unit: its equipment is first dropped as a box, then the refund is paid,
    /// its population freed and the object destroyed. The refund is (Rare*300-100)*Level*0.8,
    /// truncated: Rare 2 and Level 3 give 500*3*0.8 = 1200 gold, passed negated to ChangeMoney.
    /// </summary>
    private void SellRole()
    {
        if (CurrentEquip != null)
        {
            Role r = CurrentRole.GetComponent<Role>();
            // Sets CurrentEquip to the unit's equipment so the name check in PutDownEquip passes.
            CurrentEquip = r.Equip.Name;
            PutDownEquip();
            ChangeMoney(-(int)((((r.Rare * 300 - 100) * r.Level) * 0.8f)));
            // A negative number frees the unit's Rare worth of population.
            ChangePopulace(-r.Rare);
            SetableRoleInfo(false);
            Role.Remove(CurrentRole.gameObject);
            Destroy(CurrentRole.gameObject);
            _RoleInfo.text = "";
        }
    }
    #endregion

    #region 放下装备方法
    /// <summary>
    /// Acts only when CurrentEquip names the selected unit's equipment: it spawns a matching box,
    /// strips the unit, refreshes the panel and clears the choice.
    /// </summary>
    private void PutDownEquip()
    {
        if (CurrentEquip != "")
        {
            if (CurrentEquip == CurrentRole.GetComponent<Role>().Equip.Name)
            {
                CreateEquip();
                CurrentRole.GetComponent<Role>().PutDownEquip();
                SetableRoleInfo(true);
                CurrentEquip = "";
            }
        }
        #endregion
    }
    #region 生成装备备
    /// <summary>
    /// Spawns a box for each AllEquipInfo entry whose Name equals CurrentEquip, placed at _EquipPos
    /// with a random offset of up to 0.3 on x and z.
    /// </summary>
    private void CreateEquip()
    {
        print("放下宝箱");
        foreach (var boxinfo in AllEquipInfo.allBoxInfo)
        {
            if (CurrentEquip == boxinfo.Name)
            {
                GameObject equip = Resources.Load<GameObject>("宝箱");
                box = Instantiate(equip, _EquipPos.position + new Vector3(UnityEngine.Random.Range(-0.3f, 0.3f), 0, UnityEngine.Random.Range(-0.3f, 0.3f)), Quaternion.identity).GetComponent<Box>();
                box.SetBoxInfo(boxinfo);
            }
        }
    }
    #endregion

    #region 关卡初始化
    /// <summary>
    /// Maps the chosen stage to the wave that brings the boss: stages 1 to 4 give 30 to 60, stage 5
    /// gives 9999 and any other value gives 30.
    /// </summary>
    private void Ini()
    {
        switch (GameData.GameLevel)
        {
            case 1:
                MaxGameLevel = 30;
                break;
            case 2:
                MaxGameLevel = 40;
                break;
            case 3:
                MaxGameLevel = 50;
                break;
            case 4:
                MaxGameLevel = 60;
                break;
            case 5:
                MaxGameLevel = 9999;
                break;
            default:
                MaxGameLevel = 30;
                break;
        }
    }
    #endregion

    #region 时间系统
    private void Update()
    {
        // Masonry income starts once the first wave has begun; every 5 seconds AddMasonry is
        // added, passed negated to ChangeMasonry.
        if (Level >= 1)
        {
            timerMasonry += Time.deltaTime;
            if (timerMasonry >= 5)
            {
                timerMasonry = 0;
                ChangeMasonry(-AddMasonry);
            }
        }
        // Holding N and pressing K adds 99999 gold and 99999 masonry.
        if (Input.GetKey(KeyCode.N)&&Input.GetKeyDown(KeyCode.K))
        {
            ChangeMoney(-99999);
            ChangeMasonry(-99999);
        }
    }
    #endregion

    #region 生成怪物
    /// <summary>
    /// 生怪
    /// </summary>
    public void GameStart()
    {
        // Each call starts a new wave coroutine; gameStart calls this again at the end of its
        // countdown, which chains the waves.
        StartCoroutine(gameStart());
    }
    /// <summary>
    /// 生怪
    /// </summary>
    public IEnumerator gameStart()
    {
        // After a loss no further wave starts.
        if (isEnd)
        {
            yield break;
        }
        Level += 1;
        // Zero damage only refreshes the label with the new wave number.
        ChangeGameHP(0);

        if (Level < MaxGameLevel)
        {
            // One monster type from 1 to 4 serves the whole wave; Random.Range with int bounds
            // excludes 5, so the default case is not reached.
            int index = UnityEngine.Random.Range(1, 5);
            for (int i = 0; i < 25; i++)
            {
                // Every fifth wave is elite: 10 spawns 5 seconds apart, leaving the loop at i = 9.
                // Other waves spawn all 25 monsters, 1.5 seconds apart.
                if (Level % 5 == 0)
                {
                    // Elite HP is Level*400 plus 1000 times the square of Level/10 in integer
                    // division: wave 15 gives 6000 + 1*1000 = 7000.
                    CreateMaster("EliteMonster", Level * 400 + (Level / 10 * (Level / 10)) * 1000, 10 + Level * 2, 20 + Level * 2 + KillMonsterAddMoney, 5);
                    yield return new WaitForSeconds(5);
                    if (i >= 9)
                    {
                        break;
                    }
                }
                else
                {
                    switch (index)
                    {
                        case 1:
                            // Monster HP grows with the wave and jumps every tenth wave: wave 12
                            // with type 1 gives 12*150 + 1*480 = 2280. Type 4 also adds the
                            // squared term to its armor.
                            CreateMaster("Monster" + index, Level * 150 + (Level / 10 * (Level / 10)) * 480, 10 + Level, 5 + Level + KillMonsterAddMoney, 1);
                            break;
                        case 2:
                            CreateMaster("Monster" + index, Level * 150 + (Level / 10 * (Level / 10)) * 480, 10 + Level, 5 + Level + KillMonsterAddMoney, 1);
                            break;
                        case 3:
                            CreateMaster("Monster" + index, Level * 200 + (Level / 10 * (Level / 10)) * 500, 10 + Level, 5 + Level + KillMonsterAddMoney, 1);
                            break;
                        case 4:
                            CreateMaster("Monster" + index, Level * 150 + (Level / 10 * (Level / 10)) * 480, 15 + Level + Level / 10 * (Level / 10), 5 + Level + KillMonsterAddMoney, 1);
                            break;
                        default:
                            break;
                    }
                    yield return new WaitForSeconds(1.5f);
                }
            }
            // The reward is paid once the wait after the last spawn ends, not when the wave is
            // cleared: wave 7 gives 240 gold and 24 masonry, passed negated.
            ShowTipsInfo("通关奖励：" + (100 + Level * 20) + "金币，" + (10 + Level * 2) + "砖石。");
            ChangeMoney(-(100 + Level * 20));
            ChangeMasonry(-(10 + Level * 2));

            int timer = 10;
            // The wave before the boss is followed by a 20 s countdown with the boss label.
            if (Level == MaxGameLevel - 1)
            {
                timer = 20;
            }
            // Counts down one second per step on the label; with timeScale 0 the waits stall, so a
            // pause also pauses the countdown.
            for (int i = timer; i > 0; i--)
            {
                if (Level != MaxGameLevel - 1)
                {
                    _TimeInfo.text = "下波倒计时：" + i + "秒";
                }
                else
                {
                    _TimeInfo.text = "最终BOSS倒计时：" + i + "秒";
                }
                yield return new WaitForSeconds(1);
            }
            _TimeInfo.text = "";
            GameStart();
        }
        else
        {
            // Spawns the boss at the wave limit: for stage 1, wave 30 gives HP 120000 + 9*8000 =
            // 192000. Its death callback ends the stage with a final pause and adds one to the
            // saved clear count under Level plus the stage number, which must already hold an
            // integer.
            CreateMaster("Boss", Level * 4000 + (Level / 10 * (Level / 10)) * 8000, 50 + Level * 5, 20 + Level * 2 + KillMonsterAddMoney, 50, delegate
            {
                SettingUp("恭喜通关！");
                _GoOnBtn.gameObject.SetActive(false);
                GameData.SetGameData("Level" + GameData.GameLevel, (int.Parse(GameData.Dic["Level" + GameData.GameLevel]) + 1).ToString());
            });
        }
    }
    /// <summary>
    /// 创建怪物
    /// </summary>
    /// <param name="action">怪物死亡时的回调</param>
    public void CreateMaster(string name, int hp, int armor, int money, int number, Action action = null)
    {
        // Loads the prefab called name from Resources/Monster, spawns it at _StartPos and records
        // it in Masters, which MasterHealth removes it from on death.
        GameObject monster = Instantiate(Resources.Load<GameObject>("Monster/" + name),
                               _StartPos.position, Quaternion.identity);
        monster.name = name;
        Masters.Add(monster);

        MasterHealth MH = monster.GetComponent<MasterHealth>();
        MasterMove MM = monster.GetComponent<MasterMove>();
        MH.MaxHP = hp;
        MH.armor = armor;
        MH.Money = money;
        // Callers pass 1 for normal monsters, 5 for elites and 50 for the boss.
        MM.Number = number;
        MM.SetPos(_Pos);
        //后几关的怪物向前挤
        if (Level >= 40)
        {
            MM.SetStartSpeed(1.55f);
        }
        else if (Level >= 30)
        {
            MM.SetStartSpeed(1.4f);
        }
        else if (Level >= 20)
        {
            MM.SetStartSpeed(1.25f);
        }
        // Only the boss passes an action; MasterHealth runs it once on death.
        if (action != null)
        {
            MH.Action = action;
        }
    }
    #endregion

    #region 血量，金币，矿物，人口方法
    /// <summary>
    /// 血量改变方法
    /// </summary>
    /// <param name="number"></param>
    public void ChangeGameHP(int number)
    {
        // number is the lives lost; reaching zero clamps the count, marks the end and pauses with
        // the continue button hidden.
        GameHP -= number;
        if (GameHP <= 0)
        {
            GameHP = 0;
            isEnd = true;
            SettingUp("游戏结束");
            _GoOnBtn.gameObject.SetActive(false);
        }
        // At five lives or fewer the count is shown in red.
        if (GameHP <= 5)
        {
            _GameHPInfo.text = "波数：" + Level + "<color=#0000>可</color>可漏怪：<color=red>" + GameHP + "</color>";
        }
        else
        {
            _GameHPInfo.text = "波数：" + Level + "<color=#0000>可</color>可漏怪：" + GameHP;
        }
    }
    /// <summary>
    /// 金币改变方法
    /// </summary>
    public bool ChangeMoney(int price)
    {
        // A positive price is spent only if covered; otherwise a tip shows and nothing changes. A
        // negative price is a gain and passes whenever money is non-negative: ChangeMoney(-100)
        // adds 100.
        if (CurrentMoney < price)
        {
            ShowTipsInfo("金币不足" + price);
            return false;
        }
        else
        {
            CurrentMoney -= price;
            _MoneyInfo.text = CurrentMoney.ToString();
            return true;
        }
    }
    /// <summary>
    /// 矿物改变方法
    /// </summary>
    public bool ChangeMasonry(int price)
    {
        // Same rule as ChangeMoney, applied to masonry.
        if (CurrentMasonry < price)
        {
            ShowTipsInfo("砖石不足" + price);
            return false;
        }
        else
        {
            CurrentMasonry -= price;
            _MasonryInfo.text = CurrentMasonry.ToString();
            return true;
        }
    }
    /// <summary>
    /// 放人物时候改变人口
    /// </summary>
    public bool ChangePopulace(int number)
    {
        // Adds first and rolls back if over the limit: 3 of 4 used plus 2 gives 5, so the count
        // returns to 3 and the call returns false.
        CurrentPopulace += number;
        if (CurrentPopulace > MaxPopulace)
        {
            CurrentPopulace -= number;
            ShowTipsInfo("人口不足" + number);
            return false;
        }
        else
        {
            _PeopleInfo.text = "" + CurrentPopulace + "/" + MaxPopulace;
            return true;
        }
    }
    /// <summary>
    /// 自动生成人口
    /// </summary>
    public void AddPopulace(int number)
    {
        MaxPopulace += number;
        _PeopleInfo.text = "" + CurrentPopulace + "/" + MaxPopulace;
    }
    /// <summary>
    /// true shows the sell and equipment buttons for a unit and loads its equipment icon from
    /// Resources/Icon/Equip by name, or the empty icon; false hides them, as when a monster is
    /// selected. The put-down button is hidden in both cases.
    /// </summary>
    public void SetableRoleInfo(bool ison)
    {
        _PutDownBtn.gameObject.SetActive(false);
        _SellBtn.gameObject.SetActive(ison);
        _EquipImage.gameObject.SetActive(ison);
        if (ison)
        {
            if (CurrentRole != null)
            {
                if (CurrentRole.GetComponent<Role>().Equip.Name != "")
                {
                    t2d = Resources.Load<Texture2D>("Icon/Equip/" + CurrentRole.GetComponent<Role>().Equip.Name);
                    Sprite sp = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), new Vector2(0.5f, 0.5f));
                    _EquipImage.GetComponent<Image>().sprite = sp;
                    _EquipImage.name = CurrentRole.GetComponent<Role>().Equip.Name;
                }
                else
                {
                    Sprite sp = Sprite.Create(t2dnull, new Rect(0, 0, t2dnull.width, t2dnull.height), new Vector2(0.5f, 0.5f));
                    _EquipImage.GetComponent<Image>().sprite = sp;
                    _EquipImage.name = CurrentRole.GetComponent<Role>().Equip.Name;
                }
            }
        }
    }
    #endregion

    #region 羁绊相关
    /// <summary>
    /// True if any owned unit's object name, without the (Clone) suffix Unity adds to instances,
    /// equals name.
    /// </summary>
    public bool SelectFetter(string name)
    {
        for (int j = 0; j < Role.Count; j++)
        {
            if (name == Role[j].name.Replace("(Clone)", ""))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Counts how many listed names are owned, each counted once, and returns true when all of them
    /// are; an empty array returns true.
    /// </summary>
    public bool SelectFetter(string[] name)
    {
        int isHaveNumber = 0;
        for (int i = 0; i < name.Length; i++)
        {
            for (int j = 0; j < Role.Count; j++)
            {
                if (name[i] == Role[j].name.Replace("(Clone)", ""))
                {
                    isHaveNumber++;
                    break;
                }
            }
        }
        if (isHaveNumber >= name.Length)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Uses the same count but returns true when at least one listed name is owned; an empty array
    /// returns false.
    /// </summary>
    public bool SelectFetterHaveOne(string[] name)
    {
        int isHaveNumber = 0;
        for (int i = 0; i < name.Length; i++)
        {
            for (int j = 0; j < Role.Count; j++)
            {
                if (name[i] == Role[j].name.Replace("(Clone)", ""))
                {
                    isHaveNumber++;
                    break;
                }
            }
        }
        if (isHaveNumber >= 1)
        {
            return true;
        }
        return false;
    }
    #endregion

    /// <summary>
    /// label显示
    /// </summary>
    public void ShowTipsInfo(string name)
    {
        _TipInfo.text = name;
        seq.Kill();
        seq = DOTween.Sequence();
        seq.Append(_TipInfo.DOColor(Color.red, 0.1f));
        // Hold time is 1 + Length/4 whole seconds: an 8-character tip stays 3 seconds before a
        // 1-second fade to transparent red.
        seq.AppendInterval(1 + name.Length / 4);
        seq.Append(_TipInfo.DOColor(new Color(1, 0, 0, 0), 1));
    }

    /// <summary>
    /// 抽卡升星提示
    /// </summary>
    public void ShowCardTips(int index, string name)
    {
        // Builds the label for card slot index: the upgrade mark if an owned copy of name is below
        // level 5, then the bond mark if any unit in the bond that FetterInfo returns for name is
        // owned.
        string[] FN = FetterInfo.SelectFetter(name);
        _CardTips[index].text = "";
        for (int i = 0; i < Role.Count; i++)
        {
            if (Role[i].name.Replace("(Clone)", "") == name)
            {
                if (Role[i].GetComponent<Role>().Level < 5)
                {
                    _CardTips[index].text += "升星";
                    break;
                }
            }
        }
        if (SelectFetterHaveOne(FN))
        {
            _CardTips[index].text += "\n羁绊";
        }
    }
    #region 成就系统初始化
    /// <summary>
    /// Applies bonuses from the save loaded into GameData.Dic. A first clear of stages 1 to 4 gives
    /// gold or masonry, a full clear (value true) raises the kill bounty or the periodic masonry,
    /// and ten clears give population, masonry or a random box. The keys Level1 to Level4 and
    /// Level1Full to Level4Full must all exist, and the count keys must parse as integers.
    /// </summary>
    private void Achievement()
    {
        if (int.Parse(GameData.Dic["Level1"]) >= 1)
        {
            ChangeMoney(-100);
        }
        if (int.Parse(GameData.Dic["Level2"]) >= 1)
        {
            ChangeMoney(-100);
        }
        if (int.Parse(GameData.Dic["Level3"]) >= 1)
        {
            ChangeMasonry(-5);
        }
        if (int.Parse(GameData.Dic["Level4"]) >= 1)
        {
            ChangeMasonry(-5);
        }
        if (GameData.Dic["Level1Full"] == "true")
        {
            KillMonsterAddMoney += 2;
        }
        if (GameData.Dic["Level2Full"] == "true")
        {
            AddMasonry += 1;
        }
        if (GameData.Dic["Level3Full"] == "true")
        {
            KillMonsterAddMoney += 2;
        }
        if (GameData.Dic["Level4Full"] == "true")
        {
            AddMasonry += 1;
        }
        if (int.Parse(GameData.Dic["Level1"]) >= 10)
        {
            MaxPopulace += 1;
        }
        if (int.Parse(GameData.Dic["Level2"]) >= 10)
        {
            ChangeMasonry(-10);
        }
        if (int.Parse(GameData.Dic["Level3"]) >= 10)
        {
            CreateEquipBox();
        }
        if (int.Parse(GameData.Dic["Level4"]) >= 10)
        {
            MaxPopulace += 1;
        }
    }
    #endregion
    /// <summary>
    /// 创建宝箱
    /// </summary>
    private void CreateEquipBox()
    {
        print("掉落宝箱");
        // Random.Range with int bounds excludes Length, so any entry can be picked.
        int index = UnityEngine.Random.Range(0, AllEquipInfo.allBoxInfo.Length);
        BoxInfo boxinfo = AllEquipInfo.allBoxInfo[index];
        GameObject equip = Resources.Load<GameObject>("宝箱");
        box = Instantiate(equip, _EquipPos.position + new Vector3(UnityEngine.Random.Range(-0.3f, 0.3f), 0, UnityEngine.Random.Range(-0.3f, 0.3f)), Quaternion.identity).GetComponent<Box>();
        box.SetBoxInfo(boxinfo);
    }
    //不要升星后的label
    public void NoShowCardTips()
    {
        for (int i = 0; i < _CardTips.Length; i++)
        {
            _CardTips[i].text = "";
        }
    }
    /// <summary>
    /// Wraps the names into one bond array for FetterInfo.
    /// </summary>
    private void AddFetter(string name1, string name2)
    {
        FetterInfo.AddFetter(new string[] { name1, name2 });
    }
    private void AddFetter(string name1, string name2,string name3)
    {
        FetterInfo.AddFetter(new string[] { name1, name2, name3 });
    }
    private void AddFetter(string name1, string name2, string name3,string name4)
    {
        FetterInfo.AddFetter(new string[] { name1, name2, name3,name4 });
    }
}
