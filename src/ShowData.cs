/*
 * Fills two catalog lists on Start: one row per AllRoleInfo.allRoleInfo entry under _Content and
 * one per AllEquipInfo.allBoxInfo entry under _Content2. Each row gets an icon loaded from
 * Resources by the entry's name, under Icon/ or Icon/Equip/, and the entry's Info text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowData : MonoBehaviour
{
    public Transform _Content;
    public Transform _Content2;
    Texture2D t2d;
    Sprite sp;

    Texture2D t2d2;
    Sprite sp2;

    RoleInfo RI;
    BoxInfo BI;
    void Start()
    {
       
        ShowRoleInfo();
        ShowEquipInfo();
    }


    void ShowRoleInfo()
    {
        for(int i = 0;i<AllRoleInfo.allRoleInfo.Length;i++)
        {
            
            RI=AllRoleInfo.allRoleInfo[i];
            GameObject game = Instantiate(Resources.Load<GameObject>("Info"),_Content);
            t2d=Resources.Load<Texture2D>("Icon/"+RI.Name);
            // The sprite covers the whole texture with a centered pivot. A missing icon makes Load
            // return null, so this line throws and the rows after it are not built.
            sp = Sprite.Create(t2d,new Rect(0,0,t2d.width,t2d.height),new Vector2(0.5f,0.5f));
            // This uses the first Image in the row, which can be the row's own root.
            game.GetComponentInChildren<Image>().sprite= sp;
            game.GetComponentInChildren<Text>().text=RI.Info;
        }
    }
    void ShowEquipInfo()
    {
        for(int i = 0;i<AllEquipInfo.allBoxInfo.Length;i++)
        {
            BI=AllEquipInfo.allBoxInfo[i];
            GameObject game = Instantiate(Resources.Load<GameObject>("EquipInfo"),_Content2);
            t2d2=Resources.Load<Texture2D>("Icon/Equip/"+BI.Name);
            sp2 = Sprite.Create(t2d2,new Rect(0,0,t2d2.width,t2d2.height),new Vector2(0.5f,0.5f));
            game.GetComponentInChildren<Image>().sprite= sp2;
            game.GetComponentInChildren<Text>().text=BI.Info;
        }
    }
}
