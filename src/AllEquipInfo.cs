/*
 * A fixed static table of equipment entries, each built from a name, a multi-line description and
 * two numbers.
 */
using UnityEngine;

public static class AllEquipInfo
{
    /// <summary>
    /// The int and float repeat each description's flat attack and attack-speed figures, for
    /// example 500 and -0.25 for a 25% slowdown. Entries whose effects are not flat attack or speed
    /// pass 0 and 0.
    /// </summary>
    public static BoxInfo[] allBoxInfo = new BoxInfo[]{
        new BoxInfo("玄铁重剑",
        "名称：玄铁重剑\n"+
        "描述：剑魔独孤求败四十岁前所使，持之无敌于天下。\n" +
        "佩戴时攻击增加500，攻速减少25%。",500,-0.25f),

        new BoxInfo("屠龙刀",
        "名称：屠龙刀\n"+
        "描述：“武林至尊，宝刀屠龙”，由郭靖夫妇熔化了玄铁重剑，加入西方精金铸成。\n" +
        "佩戴时攻击增加300。",300,0f),

        new BoxInfo("倚天剑",
        "名称：倚天剑\n" +
        "描述：“倚天不出，谁与争锋”，由郭靖夫妇熔化了玄铁重剑，加入西方精金铸成。\n" +
        "佩戴时攻击增加150，攻速增加25%。",150,0.25f),

        new BoxInfo("打狗棒",
        "名称：打狗棒\n"+
        "描述：丐帮历代帮主的标志武器。\n" +
        "佩戴时攻击增加100，攻击时20%眩晕0.5秒。",100,0f),

        new BoxInfo("武穆遗书",
        "名称：武穆遗书\n"+
        "描述：抗金名将岳飞所作的兵书。\n" +
        "佩戴时增加所有友方15%攻击力。(多个效果不叠加)",0,0f),

        new BoxInfo("真武剑",
        "名称：真武剑\n"+
        "描述：武当创始之祖张三丰的佩剑。\n" +
        "佩戴时攻击敌人15%造成最大生命5%的伤害。",0,0f)
    };
}
