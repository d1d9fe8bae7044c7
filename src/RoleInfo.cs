/*
 * Defines a name-and-text pair and a static table of such pairs, one per role name. CardInfo
 * searches the table by Name to fill the info panel when a card is first clicked. Each text opens
 * with name, base attack and attack speed lines, then lists features. The starting feature uses a
 * blue rich-text tag, and locked features are grey with their unlock condition in parentheses.
 */
using UnityEngine;

/// <summary>
/// A value type, so a copy taken from the table does not alias the stored entry.
/// </summary>
public struct RoleInfo
{
    /// <summary>
    /// Matched by exact string equality against a card's rolename. The first match wins, so a
    /// duplicate name would hide later entries.
    /// </summary>
    public string Name;
    /// <summary>
    /// Its length also sets the panel height in CardInfo, (length/18 + 4) * 30, so longer text
    /// gives a taller panel; rich-text color tags count toward that length.
    /// </summary>
    public string Info;

    public RoleInfo(string name, string info)
    {
        Name = name;
        Info = info;
    }
}

/// <summary>
/// The array is a public static field, so any change to it at run time is seen by every later card
/// lookup.
/// </summary>
public static class AllRoleInfo
{
    /// <summary>
    /// Fifteen entries, found only by Name, so their order does not affect lookup. These texts
    /// mirror the lines that role classes such as DuanYu and GuoJing append in ShowRoleInfo. A
    /// wording or number change made in one place must also be made in the other, or the card text
    /// and the in-game text will differ.
    /// </summary>
    public static RoleInfo[] allRoleInfo = new RoleInfo[]{
        new RoleInfo("小龙女",
"姓名：小龙女\n" +
"攻击：100\n"+
"攻速：1下/每秒\n"+
"<color=blue>玉女心经：</color>古墓派内功，以轻灵见长。每10秒提升自己50%攻速，并且攻击额外造成攻击一半的伤害，持续5秒。\n" +
"<color=#C6C6C6>玉女素心剑：《玉女心经》中记载的剑法和全真剑法相对。每8秒对指定范围造成攻击X3的伤害。</color>(3星解锁)\n" +
"<color=#C6C6C6>双手互搏：周伯通的独门绝学，一套千古未有之奇的怪功夫。攻击和释放技能50%概率连续释放两次。</color>(5星解锁)\n" +
"<color=#C6C6C6>神雕侠侣：施展玉女心经时额外提供50%攻击力。</color>(和杨过同时出场解锁)"),

         new RoleInfo("王语嫣",
"姓名：王语嫣\n" +
"攻击：100\n" +
"攻速：1下/每秒\n" +
"<color=blue>指点：</color>王语嫣博览天下武学，每5秒可指点一人提升50%攻击力，持续15秒。\n" +
"<color=#C6C6C6>看破：王语嫣博览天下武学，可看破敌人招式减少攻击范围内的所有敌人20点护甲。</color>(3星解锁)\n" +
"<color=#C6C6C6>神仙姐姐：美艳动人，令人望而却步。减少攻击范围内的所有敌人15%移速。</color>(5星解锁)\n" +
"<color=#C6C6C6>神仙眷侣：指点额外提升50%攻速。</color>(和段誉同时出场解锁)"),

         new RoleInfo("黄蓉",
"姓名：黄蓉\n"+
"攻击：100\n"+
"攻速：1下/每秒\n"+
"<color=blue>落英神剑掌：</color>出掌凌厉如剑，招数繁复奇幻。攻击时20%概率向前方发射剑形掌风造成伤害攻击力X1.5。\n" +
"<color=#C6C6C6>打狗棒法：丐帮帮主代代相传的武功，棒影飞舞，神龙夭矫，如流星赶月。每10秒对前方挥出棒击，造成攻击力X3的伤害。</color>(3星解锁)\n" +
"<color=#C6C6C6>九阴真经：道家武功最高境界的著作，包罗万象威力无穷。提升25%的攻击速度和攻击力。</color>(5星解锁)\n" +
"<color=#C6C6C6>英雄夫妇：鼓舞在场所有队友提升15%攻击力。</color>(和郭靖同时出场解锁)"),

         new RoleInfo("令狐冲",
"姓名：令狐冲\n"+
"攻击：100\n" +
"攻速：1下/每秒\n" +
"<color=blue>华山剑法：</color>使用华山剑法每5秒对指定范围造成攻击X2的伤害。\n" +
"<color=#C6C6C6>吸星大法：攻击时25%概率吸取2点攻击。(上限400)</color>(3星解锁)\n" +
"<color=#C6C6C6>五岳剑法：思过崖石壁上所记载的武功。攻击时25%概率对目标及范围随机造成3倍暴击、减甲50持续5秒、减速2秒、眩晕1秒等效果。</color>(5星解锁)\n" +
"<color=#C6C6C6>笑傲江湖：与任盈盈合奏笑傲江湖，每10秒可控制全场敌人2秒。</color>(和任盈盈同时出场解锁)\n" +
"<color=#C6C6C6>剑魔传承：领悟独孤九剑，所有伤害造成无视护甲的真实伤害。</color>(和独孤求败、杨过同时出场解锁)"),

         new RoleInfo("段誉",
"姓名：段誉\n" +
"攻击：100\n"+
"攻速：1下/每秒\n" +
"<color=blue>凌波微步：</color>增加自己50%的攻速。\n" +
"<color=#C6C6C6>北冥神功：攻击时25%概率吸取5点攻击。(上限400)</color>(3星解锁)\n" +
"<color=#C6C6C6>六脉神剑：每隔10秒发射六道剑气每道伤害:攻击X1。</color>(5星解锁)\n" +
"<color=#C6C6C6>神仙眷侣：领悟六脉神剑后，攻击时10%概率发射六道剑气每道伤害:攻击X1。</color>(和王语嫣同时出场解锁)\n" +
"<color=#C6C6C6>兄弟情深：北冥神功吸取攻击力上限变为600。</color>(和虚竹、乔峰同时出场解锁)"),

         new RoleInfo("郭靖",
"姓名：郭靖\n"+
"攻击：100\n"+
"攻速：1下/每秒\n"+
"<color=blue>九阴真经：</color>道家武功最高境界的著作，包罗万象威力无穷。提升25%的攻击速度和基础攻击力。\n" +
"<color=#C6C6C6>降龙十八掌：丐帮镇帮神功，外门武学中的巅峰绝诣。每20秒掌力挥出十八条飞龙每条造成攻击力一半的伤害。</color>(3星解锁)\n" +
"<color=#C6C6C6>双手互搏：周伯通的独门绝学，一套千古未有之奇的怪功夫。攻击和释放技能50%概率连续释放两次。</color>(5星解锁)\n" +
"<color=#C6C6C6>英雄夫妇：越战越勇，杀敌增加5点攻击力(上限300)。</color>(和黄蓉同时出场解锁)" ),

         new RoleInfo("张无忌",
"姓名：张无忌\n" +
"攻击：100\n"+
"攻速：1下/每秒\n"+
"<color=blue>九阳神功：</color>易筋洗髓，生出氤氲紫气，内力自生速度奇快，无穷无尽。增加50%的基础攻击力。\n"+
"<color=#C6C6C6>乾坤大挪移：激发潜力，牵引挪移，其中变化神奇，匪夷所思。攻击时15%概率击退敌人并且造成攻击X4的伤害。</color>(3星解锁)\n"+
"<color=#C6C6C6>太极拳：以柔克刚遇强则强，攻击20%概率造成攻击X2+敌人最大生命值10%的伤害。</color>(5星解锁)\n" +
"<color=#C6C6C6>倚天二张：领悟太极剑，每10秒对范围敌人造成攻击X2+敌人最大生命值10%的伤害。</color>(和张三丰同时出场解锁)\n" +
"<color=#C6C6C6>相忘江湖：乾坤大挪移变成小范围效果。</color>(和周芷若同时出场解锁)"),

         new RoleInfo("周芷若",
"姓名：周芷若\n"+
"攻击：150\n"+
"攻速：1下/每秒\n" +
"<color=blue>峨眉九阳功：</color>郭襄于武学一道所学的博，与残缺版《九阳真经》相融合。基础攻击力增幅50%。\n"+
"<color=#C6C6C6>峨眉剑法：飘然轻灵，虽柔亦刚。每5秒对指定范围造成攻击X2的伤害。</color>(3星解锁)\n"+
"<color=#C6C6C6>九阴真经：道家武功最高境界的著作，包罗万象威力无穷。提升25%的攻击速度和攻击力。</color>(5星解锁)\n"+
"<color=#C6C6C6>相忘江湖：学会速成版九阴白骨抓。每8秒对前方范围造成攻击力X3的伤害，若敌人生命低于10%则秒杀。</color>(和张无忌同时出场解锁)"),

         new RoleInfo("任盈盈",
"姓名：任盈盈\n"+
"攻击：150\n"+
"攻速：1下/每秒\n" +
"<color=blue>日月光华功：</color>吸收日月之光华提升自己修为。每波开始时增加10点攻击力和0.1%的攻速。\n" +
"<color=#C6C6C6>幻陇天魔手：每10秒施展如幻似梦的招式对范围内敌人造成攻击力X4的伤害。</color>(3星解锁)\n" +
"<color=#C6C6C6>吸星大法：攻击时25%概率吸取2点攻击。(上限400)</color>(5星解锁)\n" +
"<color=#C6C6C6>笑傲江湖：与令狐冲合奏笑傲江湖，每10秒可控制全场敌人2秒。</color>(和令狐冲同时出场解锁)"),

         new RoleInfo("虚竹",
"姓名：虚竹\n"+
"攻击：150\n"+
"攻速：1下/每秒\n"+
"<color=blue>北冥神功：</color>攻击时25%概率吸取5点攻击。(上限400)\n" +
"<color=#C6C6C6>生死符：攻击使目标的移速降低30%持续5秒并额外造成15%攻击的伤害。</color>(3星解锁)\n" +
"<color=#C6C6C6>天山六阳掌：每10秒朝目标范围发出掌力造成每秒攻击X1的伤害持续4秒。</color>(5星解锁)\n" +
"<color=#C6C6C6>兄弟情深：北冥神功吸取攻击力上限变为600。</color>(和段誉、乔峰同时出场解锁)"),

        new RoleInfo("杨过",
"姓名：杨过\n"+
"攻击：150\n"+
"攻速：1下/每秒\n" +
"<color=blue>玉女心经：</color>古墓派内功，以轻灵见长。每10秒提升自己50%攻速，并且攻击额外造成攻击一半的伤害，持续5秒。\n" +
"<color=#C6C6C6>玄铁剑：使用玄铁重剑每5秒对指定范围造成攻击X2的伤害。</color>(3星解锁)\n" +
"<color=#C6C6C6>黯然销魂掌：黯然销魂者，唯别而已矣。每隔8秒对范围内敌人造成攻击力X3的伤害并降低移速30%持续2秒。</color>(5星解锁)\n" +
"<color=#C6C6C6>神雕侠侣：施展玉女心经时额外提供50%攻击力。</color>(和小龙女同时出场解锁)\n" +
"<color=#C6C6C6>剑魔传承：使用普攻和玄铁重剑时无视敌方护甲造成真实伤害。</color>(和令狐冲、独孤求败同时出场解锁)"),

         new RoleInfo("乔峰",
"姓名：乔峰\n"+
"攻击：150\n"+
"攻速：1下/每秒\n"+
"<color=blue>打狗棒法：</color>丐帮帮主代代相传的武功，棒影飞舞，神龙夭矫，如流星赶月。每10秒对前方挥出棒击，造成攻击力X3的伤害。\n"+
"<color=#C6C6C6>降龙十八掌：丐帮镇帮神功，外门武学中的巅峰绝诣。每20秒掌力挥出十八条飞龙每条造成攻击力一半的伤害。</color>(3星解锁)\n"+
"<color=#C6C6C6>擒龙功：丐帮失传百年的神功，仅乔峰练成。攻击15%概率对攻击目标及其周围敌人造成攻击力X2的伤害并控制1秒。</color>(5星解锁)\n" +
"<color=#C6C6C6>兄弟情深：擒龙功的影响范围提升50%。</color>(和段誉、虚竹同时出场解锁)"),

         new RoleInfo("黄裳",
"姓名：黄裳\n"+
"攻击：200\n"+
"攻速：1下/每秒\n" +
"<color=blue>万寿道藏：</color>中国道教史上重要道藏之一。增加当前游戏波数X10的攻击力。\n" +
"<color=#C6C6C6>九阴真经：道家武功最高境界的著作，包罗万象威力无穷。提升25%的攻击速度和攻击力。</color>(3星解锁)\n" +
"<color=#C6C6C6>九阴神爪：五指发劲，无坚不破，摧敌首脑，如穿腐土。每8秒对前方范围造成攻击力X3的伤害，若敌人生命低于15%则秒杀。</color>(5星解锁)"),

         new RoleInfo("张三丰",
"姓名：张三丰\n" +
"攻击：200\n" +
"攻速：1下/每秒\n" +
"<color=blue>纯阳无极功：</color>张三丰糅合佛道典籍之长，与残缺版《九阳真经》相融合。基础攻击力增幅50%。\n"+
"<color=#C6C6C6>真武七截阵：从大气磅礴的龟、蛇二山山势演化而来，森然万有包罗极广。每20秒施展阵法对范围内造成每秒攻击力X1的伤害持续8秒，阵中每多一名队友伤害增幅10%(最多70%)。</color>(3星解锁)\n"+
"<color=#C6C6C6>太极拳：以柔克刚遇强则强，攻击20%概率造成攻击X2+敌人最大生命值10%的伤害。</color>(5星解锁)\n" +
"<color=#C6C6C6>倚天二张：真武七截阵内每个参与的英雄增加50%攻速。</color>(和张无忌同时出场解锁)"),

         new RoleInfo("独孤求败",
"姓名：独孤求败\n"+
"攻击：200\n"+
"攻速：1下/每秒\n" +
"<color=blue>玄铁剑：</color>使用玄铁重剑每5秒对指定范围造成攻击X2的伤害。\n"+
"<color=#C6C6C6>独孤九剑：破尽天下招式，所有伤害造成无视护甲的真实伤害。</color>(3星解锁)\n" +
"<color=#C6C6C6>无剑无招之境：无招胜有招，无剑胜有剑。每次攻击额外对攻击范围内所有敌人造成无视护甲攻击力一半的真实伤害。</color>(5星解锁)\n"+
"<color=#C6C6C6>剑魔传承：攻击时15%概率施展玄铁剑。</color>(和令狐冲、杨过同时出场解锁)")
   };
}
