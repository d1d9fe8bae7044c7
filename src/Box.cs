using UnityEngine;

/// <summary>
/// 宝箱: holds one item. Clicking it puts the item into a free backpack slot; when the backpack is
/// full it stays where it is.
/// </summary>
public class Box : MonoBehaviour
{
    private BoxInfo boxInfo;

    public void SetBoxInfo(BoxInfo boxinfo)
    {
        boxInfo = boxinfo;
    }

    private void OnMouseDown()
    {
        if (GridBackPack.Instance.ShowEquip(boxInfo))
        {
            Destroy(gameObject);
        }
    }
}
