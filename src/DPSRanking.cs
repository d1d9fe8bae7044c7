/*
 * Stores the panel's closed x position at Start and uses it to tell open from closed. The arrow's
 * handler opens the panel when it sits exactly there and closes it otherwise. TipsMove tweens the
 * panel and rotates the arrow to match. The table is rebuilt from GM.Role on each opening.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// Slides the ranking panel 300 units left to open and back to close with the arrow button. Opening it
/// lists the heroes on the field, highest DPS first.
/// </summary>
public class DPSRanking : MonoBehaviour
{
    public Button _JianTou;
    public Transform _Content;
    private bool ison;
    private float startPos;
    private GameManger GM;
    void Start()
    {
        GM=GameManger.Instance;
        startPos=transform.localPosition.x;
        _JianTou.onClick.AddListener(()=>{
            // This is an exact float compare, so a click during the opening tween counts as open
            // and closes the panel.
            if(transform.localPosition.x==startPos)
            {
                ison=true;
            }
            else
            {
                ison=false;
            }
            TipsMove(ison);
        });
    }
    void TipsMove(bool ison)
    {
        if(ison)
        {
            transform.DOLocalMoveX(startPos-300,0.5f);
            ShowRoleInfo();
            _JianTou.transform.localEulerAngles=Vector3.zero;
        }
        else
        {
            transform.DOLocalMoveX(startPos,0.5f);
            _JianTou.transform.localEulerAngles=new Vector3(0,0,180);
        }
        
        
    }
    void ShowRoleInfo()
    {
        for(int i=0;i<_Content.childCount;i++)
        {
            // Destroy is deferred to the frame's end, so childCount and the indexes stay stable
            // while the loop runs.
            Destroy(_Content.GetChild(i).gameObject);
        }
        List<Role> roles=GM.Role.ConvertAll(r=>r.GetComponent<Role>());
        // Comparing b to a sorts by descending DPS.
        roles.Sort((a,b)=>b.DPS.CompareTo(a.DPS));
        for(int i=0;i<roles.Count;i++)
        {
            GameObject game = Instantiate(Resources.Load<GameObject>("DPSData"),_Content);
            // Strips Instantiate's "(Clone)" suffix so the row shows the prefab name.
            game.GetComponentInChildren<Text>().text=roles[i].name.Replace("(Clone)","")+"："+roles[i].DPS;
        }
    }
}
