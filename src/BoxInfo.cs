using UnityEngine;

/// <summary>
/// Item name, the text shown for it, a flat attack bonus and an attack-speed fraction. A struct,
/// like RoleInfo, so that Role and CreateRole can set the fields of their copies in place.
/// </summary>
public struct BoxInfo
{
    public string Name;
    public string Info;
    public int ATK;
    public float ATKspeed;

    public BoxInfo(string name, string info, int atk, float atkspeed)
    {
        Name = name;
        Info = info;
        ATK = atk;
        ATKspeed = atkspeed;
    }
}
