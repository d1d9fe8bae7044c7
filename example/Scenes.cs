/*
 * Builds the two scenes registered with Player. "Start" holds the level buttons, the achievement
 * and codex panels and an arrow. "wuxia" holds the game manager, a top-down camera, the map, the
 * HUD, the cards, the backpack, the help and the DPS ranking. Each builder creates its objects
 * through Make and wires them into the components' public fields, because those scripts take their
 * parts from fields and from child order. The constants and tile coordinates size the card row,
 * the backpack and the ground.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Make;

/// <summary>
/// The two scenes, "Start" and "wuxia", with the objects, field values and button listeners that the
/// editor would hold.
/// </summary>
public static class Scenes
{
    public const int CardCount = 5;
    public const int GridCount = 5;
    // The path runs along z = 0 from x = -7 to x = 7; the ground tiles lie beside it at z = ±1.5.
    public static readonly float[] TileX = { -4, -2, 0, 2, 4 };
    /// <summary>
    /// Every x pairs with every z, which gives ten earth tiles, five on each side of the path.
    /// </summary>
    public static readonly float[] TileZ = { 1.5f, -1.5f };

    /// <summary>
    /// There are twelve entries, and each gets one achievement button, in this order.
    /// </summary>
    static readonly string[] achievements =
    {
        "通关第一关", "通关第二关", "通关第三关", "通关第四关",
        "第一关满血通关", "第二关满血通关", "第三关满血通关", "第四关满血通关",
        "通关第一关10次", "通关第二关10次", "通关第三关10次", "通关第四关10次"
    };

    public static void Register()
    {
        Player.RegisterScene("Start", Start);
        Player.RegisterScene("wuxia", Wuxia);
    }

    static void Start()
    {
        Transform canvas = Obj("Canvas", null, typeof(RectTransform)).transform;
        StartGame start = Obj("StartGame", canvas, typeof(StartGame)).GetComponent<StartGame>();
        start._level1 = Btn("_level1", canvas);
        start._level2 = Btn("_level2", canvas);
        start._level3 = Btn("_level3", canvas);
        start._level4 = Btn("_level4", canvas);
        start._level5 = Btn("_level5", canvas);

        GameObject panel = Panel("AchievementPanel", canvas, "Achievements", "AchievementBackBtn");
        AchievementSystem system = panel.AddComponent<AchievementSystem>();
        system._AchievementBtn = new Button[achievements.Length];
        for (int i = 0; i < achievements.Length; i++)
        {
            // A for loop's i is shared by all its passes, so each listener captures its own copy;
            // without it, every button would pass 12.
            int index = i;
            Button b = Btn("Achievement" + i, panel.transform, () => system.OnClick(index));
            b.GetComponent<Image>().color = Color.black;
            Label("Achievement" + i + "Text", b.transform, achievements[i]).color = Color.black;
            system._AchievementBtn[i] = b;
        }
        system._Tip = Obj("_Tip", panel.transform, typeof(RectTransform)).transform;
        // The tip is hidden by a zero scale, not by SetActive, and Program.Show leaves out labels
        // under a zero scale.
        system._Tip.localScale = Vector3.zero;
        Label("_TipText", system._Tip);
        Btn("CloseTipBtn", system._Tip, system.CloseTip);

        GameObject codex = Panel("ShowData", canvas, "Codex", "CodexBackBtn");
        ShowData data = codex.AddComponent<ShowData>();
        data._Content = Obj("_Content", codex.transform, typeof(RectTransform)).transform;
        data._Content2 = Obj("_Content2", codex.transform, typeof(RectTransform)).transform;

        Obj("JianTou", canvas, typeof(RectTransform), typeof(JianTou));
    }

    static void Wuxia()
    {
        GameManger GM = Obj("GameManger", null, typeof(GameManger)).GetComponent<GameManger>();
        GM.MaxPopulace = 4;
        GM.AddMasonry = 1;

        // The camera looks down from y = 10 above x = z = 0, and Program.Press turns a world point
        // into a screen point by subtracting the camera's x and z.
        CameraMove cam = Obj("Main Camera", null, new Vector3(0, 10, 0), typeof(Camera), typeof(CameraMove)).GetComponent<CameraMove>();
        cam.xSensitivity = 1;
        cam.ySensitivity = 1;

        Transform map = Obj("Map", null).transform;
        GameObject back = Obj("Background", map, new Vector3(0, -1, 0));
        back.layer = 17;
        // This is a 40 x 40 collider one unit below the tiles, whose own 1.8 x 1.8 colliders sit
        // at y = 0.
        Box(back, Vector3.zero, new Vector3(40, 0.1f, 40));
        foreach (float z in TileZ)
        {
            foreach (float x in TileX)
            {
                GameObject tile = Obj("Tile", map, new Vector3(x, 0, z));
                tile.tag = "earth";
                Box(tile, Vector3.zero, new Vector3(1.8f, 0.2f, 1.8f));
            }
        }
        GM._StartPos = Obj("_StartPos", map, new Vector3(-7, 0, 0)).transform;
        GM._Pos = new[] { Obj("_Pos0", map, new Vector3(7, 0, 0)).transform };
        GM._EquipPos = Obj("_EquipPos", map, new Vector3(0, 0, -4)).transform;

        Transform canvas = Obj("Canvas", null, typeof(RectTransform)).transform;
        GM._GameHPInfo = Label("_GameHPInfo", canvas);
        GM._MoneyInfo = Label("_MoneyInfo", canvas);
        GM._MasonryInfo = Label("_MasonryInfo", canvas);
        GM._PeopleInfo = Label("_PeopleInfo", canvas);
        GM._TimeInfo = Label("_TimeInfo", canvas);
        GM._TipInfo = Label("_TipInfo", canvas);
        // The tip label starts with a clear colour, so it draws nothing until its colour is
        // changed.
        GM._TipInfo.color = Color.clear;
        GM._RoleInfo = Label("_RoleInfo", canvas);

        GM._SetBtn = Btn("_SetBtn", canvas);
        GM._SpeedUpBtn = Btn("_SpeedUpBtn", canvas);
        Label("_SpeedUpText", GM._SpeedUpBtn.transform, "X1");
        GM._SetImage = Hidden("_SetImage", canvas, typeof(RectTransform));
        Label("_SetText", GM._SetImage.transform);
        GM._GoOnBtn = Btn("_GoOnBtn", GM._SetImage.transform);
        GM._QuitBtn = Btn("_QuitBtn", GM._SetImage.transform);
        GM._SellBtn = Btn("_SellBtn", canvas);
        GM._PutDownBtn = Btn("_PutDownBtn", canvas);
        GM._EquipImage = Btn("_EquipImage", canvas);
        GM._SellBtn.gameObject.SetActive(false);
        GM._PutDownBtn.gameObject.SetActive(false);
        GM._EquipImage.gameObject.SetActive(false);

        // wave is declared before it is assigned, so the listener can refer to the button and hide
        // it once GM.GameStart has run.
        Button wave = null;
        wave = Btn("WaveBtn", canvas, () =>
        {
            GM.GameStart();
            wave.gameObject.SetActive(false);
        });

        Transform cards = Obj("Cards", canvas, typeof(RectTransform)).transform;
        CardInfo[] all = new CardInfo[CardCount];
        GM._CardTips = new Text[CardCount];
        for (int i = 0; i < CardCount; i++)
        {
            GameObject card = Obj("Card" + i, cards, typeof(RectTransform), typeof(Image), typeof(Button), typeof(CardInfo));
            all[i] = card.GetComponent<CardInfo>();
            // The icon must be child 0 and the name child 1, because DrawCard.Draw reads the
            // card's Image from GetChild(0) and its Text from GetChild(1).
            Img("Card" + i + "Icon", card.transform);
            Label("Card" + i + "Name", card.transform);
            for (int j = 0; j < 4; j++)
            {
                Img("Card" + i + "Light" + j, card.transform);
            }
            GM._CardTips[i] = Label("Card" + i + "Tips", card.transform);
        }
        foreach (CardInfo card in all)
        {
            // Each card gets the four other cards, compared by reference.
            card.Others = Array.FindAll(all, c => c != card);
        }
        // DrawCard sits on the Cards object and, in its Start, deals to every card in all.
        DrawCard dealer = cards.gameObject.AddComponent<DrawCard>();
        dealer.Cards = all;
        dealer._DrawBtn = Btn("_DrawBtn", canvas);

        GridBackPack pack = Obj("GridBackPack", canvas, typeof(RectTransform), typeof(GridBackPack)).GetComponent<GridBackPack>();
        pack.Grids = new GameObject[GridCount];
        for (int i = 0; i < GridCount; i++)
        {
            // Slots start hidden because GridBackPack.ShowGrid fills the first inactive slot and
            // counts it in number, so a slot shown here would be skipped.
            GameObject grid = Hidden("Grid" + i, pack.transform, typeof(RectTransform), typeof(Image), typeof(Button), typeof(CreateRole));
            CreateRole create = grid.GetComponent<CreateRole>();
            grid.GetComponent<Button>().onClick.AddListener(create.ClickCreateRole);
            create.Lights = new GameObject[4];
            for (int j = 0; j < 4; j++)
            {
                create.Lights[j] = Img("Grid" + i + "Light" + j, grid.transform).gameObject;
                create.Lights[j].SetActive(false);
            }
            pack.Grids[i] = grid;
        }

        FIrstHelp help = Obj("FIrstHelp", canvas, typeof(RectTransform), typeof(FIrstHelp)).GetComponent<FIrstHelp>();
        // The help panel starts hidden; FIrstHelp.ShowHelpInfo turns it on, and CloseHelpBtn turns
        // it off.
        help._HelpPanel = Hidden("_HelpPanel", help.transform, typeof(RectTransform));
        Label("HelpText", help._HelpPanel.transform, "点击卡牌查看英雄，再次点击购买放入背包；点击背包中的英雄，再点击路边的空地放置，确认后上场。");
        Btn("CloseHelpBtn", help._HelpPanel.transform, () => help._HelpPanel.SetActive(false));

        DPSRanking ranking = Obj("DPSRanking", canvas, typeof(RectTransform), typeof(DPSRanking)).GetComponent<DPSRanking>();
        ranking._JianTou = Btn("_JianTou", ranking.transform);
        ranking._Content = Obj("_Content", ranking.transform, typeof(RectTransform)).transform;
    }
}
