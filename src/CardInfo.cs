/*
 * A clickable role card that works in two clicks. The first click selects the role through
 * GameManger, writes its AllRoleInfo text into the shared info panel and lights the card. The
 * second click passes the card to GridBackPack. Each first click unlights the sibling cards in
 * Others, so only one card holds the armed state at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardInfo : MonoBehaviour
{
    public CardInfo[] Others;

    [HideInInspector]
    public string rolename;
    [HideInInspector]
    public int price;
    [HideInInspector]
    public int level;

    private GameObject[] Lights = new GameObject[4];

    private Button Btn;
    private GameManger GM;
    private Text info;
    private RoleInfo[] allRoleInfo;

    private bool ison = false;

    void Start()
    {
        GM = GameManger.Instance;
        info = GM._RoleInfo;
        Btn = GetComponentInChildren<Button>();
        Btn.onClick.AddListener(OnClick);

        allRoleInfo = AllRoleInfo.allRoleInfo;

        for(int i = 0; i < 4; i++)
        {
            // Children 2 to 5 are taken as the four border lights, so the card needs at least six
            // children; the lights start hidden.
            Lights[i] = transform.GetChild(i+2).gameObject;
            Lights[i].SetActive(false);
        }
    }

    void OnClick()
    {
        if (!ison)
        {
            GM.SetCurrentRole(transform);
            GM.SetableRoleInfo(false);
            for (int i = 0;i < allRoleInfo.Length; i++)
            {
                if(allRoleInfo[i].Name == rolename)
                {
                    info.text = allRoleInfo[i].Info;
                    //SetHeight
                    RectTransform rt = info.GetComponent<RectTransform>();
                    // Height grows with text length: 180 characters give (180/18 + 4) * 30 = 420
                    // units, and integer division drops any remainder.
                    rt.sizeDelta = new Vector2(rt.sizeDelta.x, (info.text.Length / 18 + 4) * 30);
                    break;
                }
            }
            Color color = Color.cyan;
            // Level 1, or any level outside 1 to 3, keeps cyan; level 2 gives magenta.
            switch (level)
            {
                case 1:
                    color = Color.cyan;
                    break;
                case 2:
                    color = new Color(1, 0, 1);
                    break;
                case 3:
                    color = Color.yellow;
                    break;
            }
            for(int i = 0; i < 4; i++)
            {
                Lights[i].GetComponent<Image>().color = color;
                Lights[i].SetActive(true);
            }
            for(int i = 0; i < Others.Length; i++)
            {
                Others[i].DisableLight();
            }
            ison = true;
        }
        else
        {
            if (GameData.Dic["FirstGame"] == "false")
            {
                FIrstHelp.Instance.ShowHelpInfo();
            }
            DisableLight();
            GridBackPack.Instance.ShowCard(this);
            ison = false;
        }
    }

    public void DisableLight()
    {
        ison = false;
        for (int i = 0; i < 4; i++)
        {
            // The null check covers a sibling calling this before this card's Start has filled the
            // array.
            if(Lights[i] != null)
            {
                Lights[i].SetActive(false);
            }
        }
    }

    private void OnDisable()
    {
        // Clearing the flag makes a re-enabled card start again from the first click.
        ison = false;
    }

}
