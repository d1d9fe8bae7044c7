using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The backpack: a row of slots, each with a CreateRole. A bought card or a picked-up item goes into
/// the first hidden slot; number counts the slots in use, and CreateRole lowers it when a slot is
/// spent.
/// </summary>
public class GridBackPack : MonoBehaviour
{
    public static GridBackPack Instance;

    public GameObject[] Grids;
    [HideInInspector]
    public int number;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 购买卡牌放入背包
    /// </summary>
    public void ShowCard(CardInfo cardinfo)
    {
        if (IsFull() || !GameManger.Instance.ChangeMoney(cardinfo.price))
        {
            return;
        }
        ShowGrid("Icon/" + cardinfo.rolename).SetRole(cardinfo);
        cardinfo.gameObject.SetActive(false);
    }

    /// <summary>
    /// 宝箱装备放入背包
    /// </summary>
    public bool ShowEquip(BoxInfo boxinfo)
    {
        if (IsFull())
        {
            return false;
        }
        ShowGrid("Icon/Equip/" + boxinfo.Name).SetEquip(boxinfo);
        return true;
    }

    private bool IsFull()
    {
        if (number >= Grids.Length)
        {
            GameManger.Instance.ShowTipsInfo("背包已满");
            return true;
        }
        return false;
    }

    private CreateRole ShowGrid(string icon)
    {
        for (int i = 0; i < Grids.Length; i++)
        {
            if (!Grids[i].activeSelf)
            {
                Texture2D t2d = Resources.Load<Texture2D>(icon);
                Grids[i].GetComponent<Image>().sprite = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), new Vector2(0.5f, 0.5f));
                Grids[i].SetActive(true);
                number++;
                return Grids[i].GetComponent<CreateRole>();
            }
        }
        return null;
    }
}
