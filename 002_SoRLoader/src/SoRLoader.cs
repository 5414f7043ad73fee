/*
 * Replaces the game's displayed text with translations read from XML files and fills the tips
 * list. Load takes the GameController singleton and, for each of its eight name tables, calls
 * DBDump Load with that table and the matching file under the game's data folder. Each file must
 * exist under the name passed to getPath. LoadTips empties a ProTip list and refills it with a
 * fixed set of Chinese tips chosen by its integer argument.
 */
namespace SoRLoader
{
    public class SoRLoader
    {	    
	/// <summary>
	/// Each call rewrites its table in place, so GameController must already have built its tables;
	/// if one call throws, the tables before it stay translated and the rest are left as they were.
	/// </summary>
	public static void Load()
        {

            GameController gc = GameController.gameController;

            // The second argument only chooses the file, for example AgentNames resolves to
            // <dataPath>/tl/AgentNames.xml; the XML root name stored in the file is not checked.
            DBDump<Google2u.AgentNameDB, Google2u.AgentNameDBRow>.Load (gc.AgentNames, getPath ("AgentNames"));
            DBDump<Google2u.DescriptionNameDB, Google2u.DescriptionNameDBRow>.Load (gc.DescriptionNames, getPath ("DescriptionNames"));
            DBDump<Google2u.DialogueNameDB, Google2u.DialogueNameDBRow>.Load (gc.DialogueNames, getPath ("DialogueNames"));
            DBDump<Google2u.InterfaceNameDB, Google2u.InterfaceNameDBRow>.Load (gc.InterfaceNames, getPath ("InterfaceNames"));
            DBDump<Google2u.ItemNameDB, Google2u.ItemNameDBRow>.Load (gc.ItemNames, getPath ("ItemNames"));
            DBDump<Google2u.ObjectNameDB, Google2u.ObjectNameDBRow>.Load (gc.ObjectNames, getPath ("ObjectNames"));
            DBDump<Google2u.StatusEffectNameDB, Google2u.StatusEffectNameDBRow>.Load (gc.StatusEffectNames, getPath ("StatusEffectNames"));
            DBDump<Google2u.UnlockNameDB, Google2u.UnlockNameDBRow>.Load (gc.UnlockNames, getPath ("UnlockNames"));

        }

    /// <summary>
    /// Clearing first makes repeated calls replace the list rather than append to it.
    /// </summary>
    public static void LoadTips(int i, ProTip pt) {
        pt.proTips.Clear ();
        // An argument of 0 gives the eight basic tips; any other value, negative included, gives
        // those same eight followed by thirty-one more, thirty-nine in all.
        if(i == 0) {
                pt.proTips.Add("如果你在财产所有者眼皮底下干什么可疑的事, 他们可不会高兴的.");
                pt.proTips.Add("行动之前最好预估一下情况, 否则你都不知道自己怎么死的.");
                pt.proTips.Add("当你发现一个锁着的门或者一个保险箱, 这附近很可能有一把钥匙.");
                pt.proTips.Add("对这个游戏有意见或者想对我骂脏话? 请使用主菜单上的反馈功能!但是不要到三大妈论坛骂啊！");
                pt.proTips.Add("路人一般不会袭击你, 除非被什么东西激怒了.例如丑得和总监一样。");
                pt.proTips.Add("可使用的物品会自动放在你的工具栏里.");
                pt.proTips.Add("你可以和你的对手兜圈子来躲避大部分的子弹.");
                pt.proTips.Add("请记住你的 '快速治疗' 按钮!");
            } else {
                pt.proTips.Add("如果你在财产所有者眼皮底下干什么可疑的事, 他们可不会高兴的.");
                pt.proTips.Add("行动之前最好预估一下情况, 否则你都不知道自己怎么死的.");
                pt.proTips.Add("当你发现一个锁着的门或者一个保险箱, 这附近很可能有一把钥匙.");
                pt.proTips.Add("对这个游戏有意见或者想对我骂脏话? 请使用主菜单上的反馈功能!但是不要到三大妈论坛骂啊！");
                pt.proTips.Add("路人一般不会袭击你, 除非被什么东西激怒了.例如丑得和总监一样。");
                pt.proTips.Add("可使用的物品会自动放在你的工具栏里.");
                pt.proTips.Add("你可以和你的对手兜圈子来躲避大部分的子弹.");
                pt.proTips.Add("请记住你的 '快速治疗' 按钮!");
                pt.proTips.Add("如果你和你的对手兜圈子兜的够久,他们就会用光子弹.");
                pt.proTips.Add("大部分时候窗户也是很有用的.");
                pt.proTips.Add("如果你雇了一个黑帮小弟, 小心别靠近他的敌对帮派.");
                pt.proTips.Add("注射器也可以用来 \"测试\" 其他人.");
                pt.proTips.Add("如果你路过一个保镖还不贿赂他, 他会很不开心的.");
                pt.proTips.Add("有时候, 最好的办法就是直接炸成碎片.");
                pt.proTips.Add("愤怒的财产所有者不会一直跟着你的 -- 他们会跑回去继续看管他们的财产的.");
                pt.proTips.Add("需要某些中立的人? 想办法让他们互殴吧!");
                pt.proTips.Add("要吃健康食品. 不是说在游戏里, 是在真实世界. 在游戏里可没什么效果.");
                pt.proTips.Add("开门的时候只会发出很微弱的声音, 只有非常靠近的角色才能听见.");
                pt.proTips.Add("如果你使的劲够大, 你的对手就会飞出墙壁, 如果那墙够脆的话!");
                pt.proTips.Add("如果你超级强壮你可以打倒一堵墙.");
                pt.proTips.Add("如果你和某人结盟了, 而你不小心打到他, 伤害会减少到最小.");
                pt.proTips.Add("了解每个角色的性格, 学会利用它们!");
                pt.proTips.Add("你的近战武器只有在打人的时候才会失去耐久, 攻击物体是不会的. 砍到天昏地暗吧!");
                pt.proTips.Add("如果有人告诉你快点离开, 你可能已经惹他们不耐烦了. 那么你最好乖乖离开.");
                pt.proTips.Add("你可以藏在一些高的物体后面, 比如柜子什么的.");
                pt.proTips.Add("如果你装备了一把远程武器, 你的对手会变得更有侵略性.");
                pt.proTips.Add("攻击多个目标时, 你的近战武器消耗的耐久和攻击一个目标是一样的.");
                pt.proTips.Add("你的对手看不到死角 -- 利用这个来躲避他.");
                pt.proTips.Add("如果你在一个人躺在床上时击倒他, 没有人会察觉的.");
                pt.proTips.Add("如果你捡到了一把你已经拥有的近战武器, 它的耐久就会添加到目前的耐久上.");
                pt.proTips.Add("遇到Bug了吗?  来三大妈论坛或用主菜单上的反馈功能向作者报告吧.");
                pt.proTips.Add("如果居民把这一层当做自己的家, 他们是不会跟你去别的层的.");
                pt.proTips.Add("如果人们看见你和一具尸体在一起, 他们一般不会在意你干了些什么.");
                pt.proTips.Add("你可以在远程用子弹或者扔东西来控制开关.");
                pt.proTips.Add("子弹能穿过激光而不会被探测到. 扔东西就不行了...");
                pt.proTips.Add("如果你的任务是从某人那里获取某样东西, 他们可能是要跟你做交易的.");
                pt.proTips.Add("安全摄像头有一个死角, 就是站在它们正下方.");
                pt.proTips.Add("安在门上的炸药可以用子弹或者扔东西来引爆.");
                pt.proTips.Add("安全探测激光的颜色说明了穿过它们是一个多么糟糕的主意.");
            }
    }

	// hardcoded path
        static string getPath(string s) {
            // Application.dataPath is the data folder of the running Unity game, so
            // getPath("ItemNames") gives <dataPath>/tl/ItemNames.xml, and the separator is always
            // a forward slash.
            return UnityEngine.Application.dataPath + "/tl/" + s + ".xml";
        }
    }
}
