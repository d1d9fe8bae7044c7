using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The card dealer: deals a random hero to every card at Start for free, and again from the draw
/// button for Price gems. A card costs its level x 300 - 100 gold.
/// </summary>
public class DrawCard : MonoBehaviour
{
    public CardInfo[] Cards;
    public Button _DrawBtn;
    //抽卡砖石价格
    public int Price = 5;

    private GameManger GM;

    void Start()
    {
        GM = GameManger.Instance;
        _DrawBtn.onClick.AddListener(delegate
        {
            if (GM.ChangeMasonry(Price))
            {
                Draw();
            }
        });
        Draw();
    }

    /// <summary>
    /// 发牌
    /// </summary>
    private void Draw()
    {
        GM.NoShowCardTips();
        for (int i = 0; i < Cards.Length; i++)
        {
            RoleInfo RI = AllRoleInfo.allRoleInfo[Random.Range(0, AllRoleInfo.allRoleInfo.Length)];
            CardInfo card = Cards[i];
            card.rolename = RI.Name;
            card.level = Resources.Load<GameObject>("Role/" + RI.Name).GetComponent<Role>().Rare;
            card.price = card.level * 300 - 100;
            Texture2D t2d = Resources.Load<Texture2D>("Icon/" + RI.Name);
            card.transform.GetChild(0).GetComponent<Image>().sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), new Vector2(0.5f, 0.5f));
            card.transform.GetChild(1).GetComponent<Text>().text = RI.Name;
            card.DisableLight();
            card.gameObject.SetActive(true);
            GM.ShowCardTips(i, RI.Name);
        }
    }
}
