using UnityEngine;

/// <summary>
/// 指点: WangYuYan casts it on an ally's spot. That ally gets +50% attack for 15 s, and +50% attack
/// speed too while 段誉 is on the field (神仙眷侣).
/// </summary>
public class ZhiDian : MonoBehaviour
{
    //持续时间
    public float BuffTime = 15;

    private Role role;
    private float addATKspeed;

    void Start()
    {
        GameManger GM = GameManger.Instance;
        for (int i = 0; i < GM.Role.Count; i++)
        {
            if (Vector3.Distance(GM.Role[i].transform.position, transform.position) < 0.1f)
            {
                role = GM.Role[i].GetComponent<Role>();
            }
        }
        if (role == null)
        {
            Destroy(gameObject);
            return;
        }
        role.States.Add("指点");
        role.AddATK += 0.5f;
        //神仙眷侣
        if (GM.SelectFetter("段誉"))
        {
            addATKspeed = 0.5f;
            role.AddATKspeed += addATKspeed;
        }
        StartCoroutine(new Timer().SetTimer(BuffTime, delegate
        {
            // An ally sold in the meantime is left alone.
            if (role != null)
            {
                role.RemoveState("指点");
                role.AddATK -= 0.5f;
                role.AddATKspeed -= addATKspeed;
            }
            Destroy(gameObject);
        }));
    }
}
