using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A hero's skill effect. It moves along its forward at Speed (0: it stays where it was cast), hits
/// the monsters within Radius for Atk, credited to Role, and is gone after LifeTime. A skill whose Atk
/// stays 0 only shows, because its hero deals that damage itself.
/// </summary>
public class Skill : MonoBehaviour
{
    [HideInInspector]
    public int Atk;
    [HideInInspector]
    public Role Role;
    [HideInInspector]
    public bool IsReal;

    public float Speed;
    public float Radius = 1;
    public float LifeTime = 1;
    //再次伤害间隔，0为每个怪物只伤害一次
    public float HitTime;
    //减速后的速度比例和持续时间
    public float SlowSpeed = 1;
    public float SlowTime;
    //生命低于该比例的怪物被秒杀
    public float KillHP;

    private float timer;
    private float hitTimer;
    private List<GameObject> hited = new List<GameObject>();
    private GameManger GM;

    void Start()
    {
        GM = GameManger.Instance;
    }

    void Update()
    {
        if (timer >= LifeTime - 0.001f)
        {
            Destroy(gameObject);
            return;
        }
        if (HitTime > 0 && timer >= hitTimer - 0.001f)
        {
            hited.Clear();
            hitTimer += HitTime;
        }
        timer += Time.deltaTime;
        transform.position += transform.forward * Speed * Time.deltaTime;
        if (Atk > 0)
        {
            Hit();
        }
    }

    /// <summary>
    /// 范围伤害
    /// </summary>
    private void Hit()
    {
        for (int i = GM.Masters.Count - 1; i >= 0; i--)
        {
            GameObject master = GM.Masters[i];
            Vector3 dis = master.transform.position - transform.position;
            dis.y = 0;
            if (dis.magnitude <= Radius && !hited.Contains(master))
            {
                hited.Add(master);
                MasterHealth mh = master.GetComponent<MasterHealth>();
                if (SlowTime > 0)
                {
                    master.GetComponent<MasterMove>().SetSpeedCut(SlowSpeed, SlowTime);
                }
                if (mh.CurrentHP < mh.MaxHP * KillHP)
                {
                    mh.SetHP(Role, mh.CurrentHP, true);
                }
                else
                {
                    mh.SetHP(Role, Atk, IsReal);
                }
            }
        }
    }
}
