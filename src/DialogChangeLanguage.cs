/*
 * Holds one conversation's translated lines at a time and returns the entry at the dialogue's
 * current index. A talk method passes its key to Load, which empties the shared list, reads the
 * saved language and fills the list from that language's method. English, an unknown language or a
 * key with no case leave the list empty. Line picks by CutsceneDialog.currentSentenceIndex, or by
 * noOrdinaryTextIndex while noOrdinaryText is set, and otherwise returns the English line it is
 * given. So entry n of each array stands in for the English line shown at index n, and the talk
 * method must run first.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The conversations' lines in the language saved under "Language"; the English lines stay with the
/// callers, who queue them with CutsceneDialog.SetSubtitles. A talk method loads its conversation, and
/// the line shown is picked when it is shown (Line).
/// </summary>
public static class DialogChangeLanguage {

    /// <summary>
    /// Set while a speaker shows one of its one-off or default lines, picked by noOrdinaryTextIndex.
    /// </summary>
    public static bool noOrdinaryText;
    /// <summary>
    /// Read by Line in place of CutsceneDialog.currentSentenceIndex only while noOrdinaryText is
    /// true; with four lines loaded, index 3 shows the fourth entry and index 4 the English line.
    /// </summary>
    public static int noOrdinaryTextIndex;
    /// <summary>
    /// Shared by every caller: each Load replaces its contents, so only the conversation loaded
    /// last can be shown in translation.
    /// </summary>
    static List<string> lines = new List<string>();

    /// <summary>
    /// After clearing, Line returns the English argument for any index until a talk method loads
    /// again.
    /// </summary>
    public static void ClearAllLists()
    {
        lines.Clear();
    }

    /// <summary>
    /// The loaded line at the current index, or the queued English line when none is loaded for it.
    /// </summary>
    public static string Line(string english)
    {
        // Example: French Level1_HopeLightTalk1 holds three lines; index 1 returns the second,
        // while 3, past the end, and any negative index return english.
        int index = noOrdinaryText ? noOrdinaryTextIndex : CutsceneDialog.currentSentenceIndex;
        if (index >= 0 && index < lines.Count)
            return lines[index];
        // Also reached whenever the list is empty: for English, after ClearAllLists, and for keys
        // without a case.
        return english;
    }

    /// <summary>
    /// Replaces the list with the named conversation in the saved language; only the five languages
    /// below have cases.
    /// </summary>
    static void Load(string conversation)
    {
        // Cleared first so that a language or key with no lines does not leave the previous
        // conversation's entries answering the new indices.
        lines.Clear();
        string[] loaded = null;
        // Read anew on each load, so a language changed mid-conversation applies from the next
        // talk method on; with no saved key the default English matches no case.
        switch (PlayerPrefs.GetString("Language", "English"))
        {
            // The switch compares strings exactly, case included, so a saved value that differs
            // from these labels in any character leaves the list empty.
            case "Simplified Chinese": loaded = Chinese(conversation); break;
            case "French": loaded = French(conversation); break;
            case "German": loaded = German(conversation); break;
            case "Russian": loaded = Russian(conversation); break;
            case "Spanish": loaded = Spanish(conversation); break;
        }
        // A null from this switch (English or an unknown language) or from a language method (a
        // key without a case) skips AddRange, so the list stays empty.
        if (loaded != null)
            lines.AddRange(loaded);
    }

    /// <summary>
    /// Each talk method passes a key equal to its own name; that key must match a case label in
    /// each language method exactly, or the conversation stays in English.
    /// </summary>
    public static void General_FreeHopePieceTalk() { Load("General_FreeHopePieceTalk"); }
    public static void Interphase_HopeLightTalk1() { Load("Interphase_HopeLightTalk1"); }
    public static void Interphase_HopeLightTalk2() { Load("Interphase_HopeLightTalk2"); }
    public static void Level1_GreedTalk() { Load("Level1_GreedTalk"); }
    public static void Level1_HopeLightLastTalk() { Load("Level1_HopeLightLastTalk"); }
    public static void Level1_HopeLightTalk1() { Load("Level1_HopeLightTalk1"); }
    public static void Level1_HopeLightTalk2() { Load("Level1_HopeLightTalk2"); }
    public static void Level1_HopeLightTalk3() { Load("Level1_HopeLightTalk3"); }
    public static void Level1_SlothTalk() { Load("Level1_SlothTalk"); }
    /// <summary>
    /// Its arrays build index 4 from PlayerPrefs during this call, so a change to killedEye shows
    /// only after this method runs again.
    /// </summary>
    public static void Level2_BigEyedRobotTalk() { Load("Level2_BigEyedRobotTalk"); }
    /// <summary>
    /// No language method has this key, yet the call still empties the list, so the previous
    /// conversation's lines do not show under its indices.
    /// </summary>
    public static void Level2_HopeLightBigRobotTalk() { Load("Level2_HopeLightBigRobotTalk"); }
    public static void Level2_HopeLightDeathTalk() { Load("Level2_HopeLightDeathTalk"); }
    public static void Level2_HopeLightSecretRoom1Talk() { Load("Level2_HopeLightSecretRoom1Talk"); }
    public static void Level2_HopeLightTalk1BeforeBoss() { Load("Level2_HopeLightTalk1BeforeBoss"); }
    public static void Level2_HopeLightTalk2BeforeBoss() { Load("Level2_HopeLightTalk2BeforeBoss"); }
    public static void Level2_HopeLightTalk3BeforeBoss() { Load("Level2_HopeLightTalk3BeforeBoss"); }
    public static void Level3_EnvyTalk1() { Load("Level3_EnvyTalk1"); }
    public static void Level3_GluttonyTalk1() { Load("Level3_GluttonyTalk1"); }
    public static void Level3_HotelAnger() { Load("Level3_HotelAnger"); }
    public static void Level3_HotelEnvyLastTalk() { Load("Level3_HotelEnvyLastTalk"); }
    public static void Level3_HotelEnvyPart1() { Load("Level3_HotelEnvyPart1"); }
    public static void Level3_HotelEnvyPart2() { Load("Level3_HotelEnvyPart2"); }
    public static void Level3_HotelEnvyPart3() { Load("Level3_HotelEnvyPart3"); }
    public static void Level3_HotelGluttonyPart1() { Load("Level3_HotelGluttonyPart1"); }
    public static void Level3_HotelGluttonyPart2() { Load("Level3_HotelGluttonyPart2"); }
    public static void Level3_HotelGluttonyPart3() { Load("Level3_HotelGluttonyPart3"); }
    public static void Level3_HotelPridePart1() { Load("Level3_HotelPridePart1"); }
    public static void Level3_HotelPridePart2() { Load("Level3_HotelPridePart2"); }
    public static void Level3_HotelPridePart3() { Load("Level3_HotelPridePart3"); }
    public static void Level3_HotelPridePart4() { Load("Level3_HotelPridePart4"); }
    public static void Level3_HotelPridePart5() { Load("Level3_HotelPridePart5"); }
    public static void Level3_HotelPridePart6() { Load("Level3_HotelPridePart6"); }
    /// <summary>
    /// The key for part 1 is spelled Receptionist and those for parts 2 to 4 Receptionis; the case
    /// labels use the same spellings, so both sides must change together.
    /// </summary>
    public static void Level3_HotelReceptionistPart1() { Load("Level3_HotelReceptionistPart1"); }
    public static void Level3_HotelReceptionisPart2() { Load("Level3_HotelReceptionisPart2"); }
    public static void Level3_HotelReceptionisPart3() { Load("Level3_HotelReceptionisPart3"); }
    public static void Level3_HotelReceptionisPart4() { Load("Level3_HotelReceptionisPart4"); }
    public static void Level3_HotelSlothPart1() { Load("Level3_HotelSlothPart1"); }
    public static void Level3_HotelSlothPart2() { Load("Level3_HotelSlothPart2"); }
    public static void Level3_HotelSlothPart3() { Load("Level3_HotelSlothPart3"); }

    // The conversations NormalHopelightDialogue loads (Level2_HopeLightBigRobotTalk,
    // Level2_HopeLightTalk1BeforeBoss, Level2_HopeLightSecretRoom1Talk, Level2_HopeLightTalk3BeforeBoss,
    // Level3_HotelEnvyLastTalk) queue its dialogueText, which is set in the scenes, not in the scripts;
    // they have no lines here, so their English lines are shown.
    static string[] Chinese(string conversation)
    {
        // Each case builds a new array on every load; the entry order sets the index each line
        // answers, so a line moved within an array shows against a different English line.
        switch (conversation)
        {
            // Four entries answer indices 0 to 3; any index from 4 up shows the caller's English
            // line.
            case "General_FreeHopePieceTalk": return new[] {
                "那是我的同类，谢谢你！",
                "谢谢你的帮助，艾琳！",
                "你真是太棒了，谢谢！",
                "谢谢你救了她！" };
            // Two entries, so only indices 0 and 1 are translated.
            case "Interphase_HopeLightTalk1": return new[] {
                "快！抓住我！",
                "我们得去救一个人……" };
            // A single entry: only index 0 is translated, and every later index falls back to
            // English.
            case "Interphase_HopeLightTalk2": return new[] {
                "出发吧，现在跟我来！" };
            // Four entries, for indices 0 to 3.
            case "Level1_GreedTalk": return new[] {
                "嘿！别碰那个！那是我的！",
                "我全都要，我是国王，应该由我来拯救我们……嘿，你刚才在偷听吗？",
                "你要是不记得了，我可是国王！看看我闪亮的王冠！现在别来烦我。",
                "服从你的国王，别来烦我！还有，什么都别碰！" };
            // Nine entries; the ellipsis-only entry holds index 4, so the four after it stay on
            // indices 5 to 8.
            case "Level1_HopeLightLastTalk": return new[] {
                "哦，亲爱的，我从没想过不打招呼就把你丢给他……",
                "那是这个世界的黑暗之物。他会夺走我们心中最珍视的东西",
                "哦，他夺走了你的翅膀？！可是……",
                "可是没有翅膀，你就救不了你的朋友！",
                "……",
                "等等！他夺走的那对翅膀是我送给你的。你仍然可以唤醒你自己的翅膀……",
                "……但在这么短的时间里，这几乎是不可能的。",
                "找到它们的关键就在这个世界里，希望你能及时做到。",
                "现在振作起来！去找回你的翅膀！救出你的朋友！" };
            // Three entries, indices 0 to 2.
            case "Level1_HopeLightTalk1": return new[] {
                "你一定在想，是谁需要你的帮助……",
                "……但我想你知道是谁。",
                "跟着我就好，我带你去那儿。" };
            // Three entries; index 3 or higher would show the English line.
            case "Level1_HopeLightTalk2": return new[] {
                "多么美丽又温暖的世界，对吧？",
                "但别被骗了，前方危机四伏！",
                "这段旅程你会需要你的翅膀。" };
            // One entry, index 0 only.
            case "Level1_HopeLightTalk3": return new[] {
                "这就对了！现在继续前进……" };
            // Four entries, indices 0 to 3.
            case "Level1_SlothTalk": return new[] {
                "你就是要去救他的那个？呵，真好笑……",
                "我也能去，可是动一动太麻烦了，这儿挺舒服的……",
                "你真的就是那个人？那就去吧，救他，拯救世界……",
                "天哪，你真烦人……快走吧！让我歇会儿……" };
            // The robot's default line (index 4) changes once it has been brought back: it only
            // talks again after that while "killedEye" is still 1.
            case "Level2_BigEyedRobotTalk": return new[] {
                "哦，你好啊。请别害怕。",
                "你知道吗，他们把我接在这台机器上，好让我活得更久，可我太痛苦了。",
                "我只想让这一切结束，我想你不会明白的。",
                "听着，看到那边那个开关了吗？用它，它会关掉这台维持我生命的机器。",
                PlayerPrefs.GetInt("killedEye", 0) == 1 ? "你真的又把我救回来了？看来我永远也得不到安宁了。"
                    : "求你了，快动手吧。用那边那个开关把它关掉。我再也受不了了。" };
            // Seven entries, indices 0 to 6.
            case "Level2_HopeLightDeathTalk": return new[] {
                "坚持住！",
                "我撑不了多久了。他无法被摧毁，但你确实拖慢了他。",
                "艾琳，恐怕……听着，你需要醒过来。",
                "你要记起自己究竟有多么强大。展开你的翅膀，飞吧。",
                "我的光快要燃尽了，我的时间就要结束了。",
                "非常感谢你给我的美好回忆。我会永远记得你。",
                "完成我们一起开始的事吧，我相信你。再见了，老朋友，这一路真好。" };
            // One entry, index 0.
            case "Level2_HopeLightTalk2BeforeBoss": return new[] {
                "他就在那儿！可我们要怎么打倒他？" };
            // Four entries, indices 0 to 3.
            case "Level3_EnvyTalk1": return new[] {
                "嗯……另一边的草要暗得多。真希望我在那边。",
                "哦，你好啊。你是从哪儿来的？",
                "我真喜欢你的翅膀，真希望我也有那样的翅膀。",
                "真希望我能像你一样漂亮。" };
            // Four entries, indices 0 to 3.
            case "Level3_GluttonyTalk1": return new[] {
                "饿，饿，我饿！可我不能吃你！老大说不行不行。",
                "你，毛茸茸，肉多多，嗯~",
                "朋友变黑以后，我一直饿，没多少吃的。",
                "走开，不然我吃你。" };
            // Two entries, indices 0 and 1.
            case "Level3_HotelAnger": return new[] {
                "你想干什么？！滚出去！我要打断你的骨头！",
                "还有，别再喂那条大虫子了！他已经太胖了。" };
            // Three entries; each part is its own key and replaces the list when loaded, so part
            // 2's lines cannot be reached while part 1 is loaded.
            case "Level3_HotelEnvyPart1": return new[] {
                "哦，嘿，艾琳。",
                "我只是在看我空荡荡的房间，它永远也比不上别人的。",
                "你觉得呢？它能和其他房间一样好吗？" };
            // Three entries, indices 0 to 2.
            case "Level3_HotelEnvyPart2": return new[] {
                "你知道吗？你说得对！",
                "只要付出一点努力和意志，我就能打造出最棒的房间。",
                "谢谢你，朋友。" };
            // One entry, index 0.
            case "Level3_HotelEnvyPart3": return new[] {
                "你大概是对的……还是谢谢你。" };
            // Two entries, indices 0 and 1.
            case "Level3_HotelGluttonyPart1": return new[] {
                "朋友！你好，你好好的，是不是？",
                "我饿，那边开关，掉食物。喂我！" };
            // One entry, index 0.
            case "Level3_HotelGluttonyPart2": return new[] {
                "嗯嗯，谢谢你，我很多感激！" };
            // One entry, index 0.
            case "Level3_HotelGluttonyPart3": return new[] {
                "好吧，说实话，我其实能正常说话，只是我那样说话时，大家会给我更多吃的。" };
            // Five entries, indices 0 to 4.
            case "Level3_HotelPridePart1": return new[] {
                "欢迎，艾琳，我一直在等你。其他人一定跟你提起过我。",
                "从你踏上这里的那一刻起，我就一直想见你。",
                "你那些所谓的成就，我都听说了。你没有我想的那么弱。",
                "我只是想谈谈，其实，我有几个问题要问你，希望你诚实回答。",
                "好，说实话，你觉得你比这里的所有人都强吗？" };
            // Three entries, indices 0 to 2.
            case "Level3_HotelPridePart2": return new[] {
                "有意思，下一个问题。",
                "你智胜了前人设下的所有陷阱，战胜了向你袭来的一切。",
                "你难道不觉得，你比你想要拯救的那位朋友更聪明吗？" };
            // Two entries, indices 0 and 1.
            case "Level3_HotelPridePart3": return new[] {
                "哼，好吧。",
                "经历了这一切之后，你难道不觉得这个世界和它所有的财富都是你应得的吗？" };
            // One entry, index 0.
            case "Level3_HotelPridePart4": return new[] {
                "好吧。" };
            // Twenty-four entries, indices 0 to 23; many of them recur in Part6 at other
            // positions, so an edit to a shared line has to be made in both arrays.
            case "Level3_HotelPridePart5": return new[] {
                "哈-哈-哈-哈……",
                "你还以为自己有多纯洁。",
                "你已经屈服于这个世界的罪孽。这就是最后的考验。",
                "你和我们其他人一样肮脏、堕落，你永远救不了你的朋友。",
                "你知道到底发生了什么吗？",
                "你有没有想过这件事，还是只会盲目地听从每个人对你吐出的命令？",
                "那么，不如让我告诉你你在哪儿。欢迎来到……你的灵魂。",
                "嗯，严格来说是你朋友的灵魂，但你是其中很重要的一部分。而且是失落的一部分。",
                "你想想，为什么你是这个世界上唯一一个仍然散发着温暖与希望之光的生灵？",
                "你是人们以为早已失去的东西，你是纯真，你是他的童年。",
                "你有没有想到过这一点？哪怕一次？",
                "那个巨大的黑暗生物？它是你朋友创造出来的，而且正在逐渐占据一切。",
                "他是他的黑暗，他与你，还有那一路引导你直至死去的希望之光，截然相反。",
                "现在这些都不复存在了，你觉得会发生什么？",
                "这个世界如今失去了平衡，它会崩塌，连同身处其中的我们所有人。",
                "我的名字是傲慢，在我之下的楼层里住着我的孩子们，因为我们就是七宗罪。",
                "你已经屈服于我们。因此，你注定已经失败。",
                "你不够纯洁，救不了你的朋友。永远也不会够。",
                "我给你一个选择：左边是一团火，是你创造的，由你的朋友守护着，盼望你有一天会回来。",
                "它也是唯一能毁灭你的东西。我请求你跳进去，牺牲自己，恢复这个世界的平衡。",
                "但这也意味着你的旅程将在那里结束。",
                "而右边是一条通往你朋友的路。但是，一旦你踏上那片土地，这个世界就会开始崩碎。",
                "如果你做不到——正如考验所显示的那样——你的朋友终将变得没有灵魂，直到他自己消亡。",
                "现在做出选择吧，艾琳。" };
            // Thirteen entries, indices 0 to 12; the lines shared with Part5 start here at index
            // 2, where in Part5 they start at index 6.
            case "Level3_HotelPridePart6": return new[] {
                "恭喜你，艾琳。你甚至骗过了我。",
                "我猜你想知道到底发生了什么。",
                "那么，不如让我告诉你你在哪儿。欢迎来到……你的灵魂。",
                "嗯，严格来说是你朋友的灵魂，但你是其中很重要的一部分。而且是失落的一部分。",
                "你想想，为什么你是这个世界上唯一一个仍然散发着温暖与希望之光的生灵？",
                "你是人们以为早已失去的东西，你是纯真，你是他的童年。",
                "你有没有想到过这一点？这不只是一段英雄的旅程？",
                "那个巨大的黑暗生物？它是你朋友创造出来的，而且正在逐渐占据一切。",
                "他是他的黑暗，他与你，还有那一路引导你直至死去的希望之光，截然相反。",
                "我的名字是傲慢，在我之下的楼层里住着我的孩子们，因为我们就是七宗罪。",
                "我们处处都想骗你，但你似乎确实足够纯洁。",
                "往右边走，无论如何都不要跳进那团火里。它会毁灭你。",
                "快点，艾琳。你也许真的能救出你的朋友，至少我们都这么希望。" };
            // Five entries, indices 0 to 4, under the key spelled Receptionist.
            case "Level3_HotelReceptionistPart1": return new[] {
                "欢迎光临「终点站汽车旅馆」。",
                "您的到访已提前预订，恭候多时。",
                "我们深知您有言语障碍，因此……",
                "我们在部分房间里安装了专用的说话开关",
                "祝您在此度过一段但愿短暂的愉快时光。" };
            // One entry; the key spelled Receptionis must match its talk method.
            case "Level3_HotelReceptionisPart2": return new[] {
                "本物业归傲慢公司所有。" };
            // One entry, index 0.
            case "Level3_HotelReceptionisPart3": return new[] {
                "自毁机制已启动。" };
            // Eight entries, indices 0 to 7.
            case "Level3_HotelReceptionisPart4": return new[] {
                "你真的很孤独，对吧？这里那么多生物，你偏偏跟一个机器人说话。",
                "你到底以为我能告诉你什么？生命的意义？我又不是Siri。",
                "还是说你想让我告诉你天气？或者帮你预约？",
                "我不是什么该死的秘书，我只是个努力讨生活的可怜小机器人。",
                "我可是有孩子的，你知道现在机油有多贵吗？",
                "你就去电梯那儿，让我干我该死的工作吧。",
                "先是要离婚，现在又是这个……哼，她凭什么说我有酗酒问题。",
                "哦，呃，我说过头了。就……这事就咱俩知道，好吗？" };
            // Four entries, indices 0 to 3.
            case "Level3_HotelSlothPart1": return new[] {
                "哦，你好啊，小家伙。",
                "你居然走了这么远，我很惊讶，不，真的，我还以为你会死在哪个脏兮兮的洞里。",
                "我说，你一定累了吧。",
                "你干嘛不在这儿坐一会儿，就一分钟，什么也不做？我是认真的，一动也别动。" };
            // One entry, index 0.
            case "Level3_HotelSlothPart2": return new[] {
                "你怎么这么固执？快离开这儿吧，那位小公主想在楼上跟你谈谈。" };
            // One entry, index 0; the final case before the null return.
            case "Level3_HotelSlothPart3": return new[] {
                "看吧，偷懒总是有回报的。" };
        }
        // Reached by keys with no case, including those of NormalHopelightDialogue.
        return null;
    }

    static string[] French(string conversation)
    {
        // Same keys, counts and order as the Chinese method; a key left out here would give
        // English lines only while French is saved.
        switch (conversation)
        {
            // Four entries, as in Chinese, so each index maps to the same English line in both
            // languages.
            case "General_FreeHopePieceTalk": return new[] {
                "C'était l'une des miennes, merci !",
                "Merci de ton aide, Elin !",
                "Tu es vraiment merveilleuse, merci !",
                "Merci de l'avoir sauvée !" };
            // Two entries, indices 0 and 1.
            case "Interphase_HopeLightTalk1": return new[] {
                "Vite ! Attrape-moi !",
                "Nous devons sauver quelqu'un..." };
            // One entry, index 0.
            case "Interphase_HopeLightTalk2": return new[] {
                "C'est parti, suis-moi maintenant !" };
            // Four entries, indices 0 to 3.
            case "Level1_GreedTalk": return new[] {
                "Hé ! Ne touche pas à ça ! C'est à moi !",
                "Je veux tout, je suis le roi, c'est moi qui devrais nous sauver... Hé, tu écoutais aux portes ?",
                "Au cas où tu l'aurais oublié, je suis le roi ! Regarde ma couronne brillante ! Maintenant, laisse-moi tranquille.",
                "Obéis à ton roi et laisse-moi tranquille ! Et ne touche à rien !" };
            // Nine entries with the ellipsis-only line at index 4, matching the Chinese positions.
            case "Level1_HopeLightLastTalk": return new[] {
                "Oh, ma chérie, je n'ai jamais voulu te laisser à lui sans te prévenir...",
                "C'était l'entité obscure de ce monde. Il prend ce qui nous tient le plus à cœur",
                "Oh, il t'a pris tes ailes ?! Mais...",
                "Mais tu ne peux pas sauver ton ami sans ailes !",
                "...",
                "Attends ! Les ailes qu'il t'a prises, c'est moi qui te les avais offertes. Tu peux encore éveiller les tiennes...",
                "...mais c'est presque impossible en si peu de temps.",
                "La clé pour les trouver se trouve dans ce monde, j'espère que tu y arriveras à temps.",
                "Allez, courage ! Va trouver tes ailes ! Sauve ton ami !" };
            // Three entries, indices 0 to 2.
            case "Level1_HopeLightTalk1": return new[] {
                "Tu dois te demander qui a besoin de ton aide...",
                "...mais je crois que tu sais de qui il s'agit.",
                "Suis-moi, je vais t'y conduire." };
            // Three entries, indices 0 to 2.
            case "Level1_HopeLightTalk2": return new[] {
                "Un monde beau et bienveillant, n'est-ce pas ?",
                "Mais ne te laisse pas tromper, le danger t'attend plus loin !",
                "Tu auras besoin de tes ailes pour ce voyage." };
            // One entry, index 0.
            case "Level1_HopeLightTalk3": return new[] {
                "Voilà ! Maintenant, continue..." };
            // Four entries, indices 0 to 3.
            case "Level1_SlothTalk": return new[] {
                "C'est toi qui es censée le sauver ? Hein, c'est drôle...",
                "Je pourrais le faire, mais bouger serait tellement pénible, on est bien ici...",
                "C'est vraiment toi, l'élue ? Alors vas-y, sauve-le, sauve le monde...",
                "Mon Dieu, ce que tu es pénible... vas-y, à la fin ! Laisse-moi me reposer..." };
            // Five entries; the last, index 4, is chosen by killedEye when Load runs, not when
            // Line shows it.
            case "Level2_BigEyedRobotTalk": return new[] {
                "Oh, bonjour. S'il te plaît, n'aie pas peur.",
                "Tu sais, ils m'ont branché à cette machine pour que je vive plus longtemps, mais je souffre tellement.",
                "Je veux juste que tout soit fini, je doute que tu puisses comprendre.",
                "Écoute, tu vois cet interrupteur là-bas ? Utilise-le, il éteindra la machine qui me maintient en vie.",
                PlayerPrefs.GetInt("killedEye", 0) == 1 ? "Tu viens sérieusement de me ramener ? Il n'y a donc aucun espoir de paix."
                    : "S'il te plaît, fais-le enfin. Utilise cet interrupteur là-bas pour l'éteindre. Je n'en peux plus." };
            // Seven entries, indices 0 to 6.
            case "Level2_HopeLightDeathTalk": return new[] {
                "Tiens bon !",
                "Je ne peux plus tenir très longtemps. Il ne peut pas être détruit, mais tu l'as ralenti.",
                "Elin, j'ai bien peur que... Écoute, tu dois te réveiller.",
                "Tu dois te rappeler à quel point tu es puissante. Déploie tes ailes et envole-toi.",
                "Je m'éteins, mon temps touche à sa fin.",
                "Merci infiniment pour ces beaux souvenirs. Je me souviendrai toujours de toi.",
                "Termine ce que nous avons commencé, je crois en toi. Adieu, vieille amie, c'était bien." };
            // One entry, index 0.
            case "Level2_HopeLightTalk2BeforeBoss": return new[] {
                "Le voilà ! Mais comment pouvons-nous l'abattre ?" };
            // Four entries, indices 0 to 3.
            case "Level3_EnvyTalk1": return new[] {
                "Mhm... L'herbe est tellement plus sombre de l'autre côté. J'aimerais y être.",
                "Oh, bonjour. D'où viens-tu ?",
                "J'aime beaucoup tes ailes, j'aimerais avoir des ailes comme ça.",
                "J'aimerais tant avoir ta beauté." };
            // Four entries, indices 0 to 3.
            case "Level3_GluttonyTalk1": return new[] {
                "Faim, faim, moi faim ! Mais moi pas manger toi ! Chef dit non-non.",
                "Toi toute douce et bien charnue, mmm.",
                "Moi faim depuis ami devenu sombre, pas beaucoup à manger.",
                "Va-t'en, ou moi manger toi." };
            // Two entries, indices 0 and 1.
            case "Level3_HotelAnger": return new[] {
                "Qu'est-ce que tu veux ?! Dehors ! Je vais te briser les os !",
                "Et arrête de nourrir ce ver géant ! Il est déjà bien trop gros." };
            // Three entries, indices 0 to 2.
            case "Level3_HotelEnvyPart1": return new[] {
                "Oh, salut Elin.",
                "Je regarde juste ma chambre vide, elle ne sera jamais aussi bien que les autres.",
                "Qu'en penses-tu ? Peut-elle être aussi bien que les autres ?" };
            // Three entries, indices 0 to 2.
            case "Level3_HotelEnvyPart2": return new[] {
                "Tu sais quoi ? Tu as raison !",
                "Avec un peu de travail et de volonté, je peux faire la plus belle chambre de toutes.",
                "Merci, mon amie." };
            // One entry, index 0.
            case "Level3_HotelEnvyPart3": return new[] {
                "Tu as sans doute raison... Merci quand même." };
            // Two entries, indices 0 and 1.
            case "Level3_HotelGluttonyPart1": return new[] {
                "Amie ! Bonjour, toi bien aller, non ?",
                "Moi faim, interrupteur là-bas, fait tomber nourriture. Nourris-moi !" };
            // One entry, index 0.
            case "Level3_HotelGluttonyPart2": return new[] {
                "Mhmm, merci, moi très reconnaissant !" };
            // One entry, index 0.
            case "Level3_HotelGluttonyPart3": return new[] {
                "Bon, honnêtement, je sais parler normalement, mais les gens me donnent plus à manger quand je parle comme ça." };
            // Five entries, indices 0 to 4.
            case "Level3_HotelPridePart1": return new[] {
                "Bienvenue, Elin, je t'attendais. Les autres ont dû te parler de moi.",
                "Je voulais te rencontrer depuis que tu as posé le pied ici.",
                "J'ai tout entendu de tes soi-disant exploits. Tu n'es pas aussi faible que je le pensais.",
                "Je veux juste parler. En fait, j'ai quelques questions pour toi, et je veux que tu répondes honnêtement.",
                "Bien, honnêtement, penses-tu être plus forte que tout le monde ici ?" };
            // Three entries, indices 0 to 2.
            case "Level3_HotelPridePart2": return new[] {
                "Intéressant, question suivante.",
                "Tu as déjoué tous les pièges posés par celui qui est venu avant toi, vaincu tout ce qu'on t'a lancé.",
                "Ne penses-tu pas être plus maligne que l'ami que tu essaies de sauver ?" };
            // Two entries, indices 0 and 1.
            case "Level3_HotelPridePart3": return new[] {
                "Hmph, d'accord.",
                "Ne penses-tu pas mériter ce monde et toutes ses richesses après tout ce que tu as traversé ?" };
            // One entry, index 0.
            case "Level3_HotelPridePart4": return new[] {
                "Très bien." };
            // Twenty-four entries; the passage shared with Part6 runs from index 6 here, so both
            // arrays need the same wording at their own positions.
            case "Level3_HotelPridePart5": return new[] {
                "Ha-ha-ha-ha...",
                "Tu te croyais si pure.",
                "Tu as succombé aux péchés du monde. Le test final.",
                "Tu es aussi sale et corrompue que nous tous, tu ne sauveras jamais ton ami.",
                "Sais-tu seulement ce qui se passe ?",
                "Y as-tu seulement réfléchi, ou as-tu simplement obéi sans réfléchir aux ordres que chacun te crachait ?",
                "Eh bien, laisse-moi te dire où tu es. Bienvenue dans… ton âme.",
                "Enfin, celle de ton ami, techniquement, mais tu en es une grande partie. Une partie perdue, qui plus est.",
                "À ton avis, pourquoi es-tu la seule créature de ce monde qui brille encore de chaleur et d'espoir ?",
                "Tu es quelque chose que l'on croyait perdu, tu es la pureté, tu es son enfance.",
                "Cette idée t'est-elle seulement venue ? Une seule fois ?",
                "Cette grande créature sombre ? C'est une création de ton ami, une création qui prenait le dessus.",
                "Il était sa part d'ombre, l'exact opposé de toi et de la lumière d'espoir qui t'a guidée jusqu'à la mort.",
                "Que crois-tu qu'il va se passer maintenant que rien de tout cela n'existe plus ?",
                "Ce monde est déséquilibré à présent, et il va s'effondrer avec nous tous.",
                "Mon nom est Orgueil, et aux étages au-dessous de moi se trouvent mes enfants, car nous sommes les péchés capitaux.",
                "Tu nous as cédé. Tu as donc échoué d'office.",
                "Tu n'es pas assez pure pour sauver ton ami. Et tu ne le seras jamais.",
                "Je vais te laisser le choix : à gauche, il y a un feu que tu as créé, entretenu par ton ami dans l'espoir que tu reviennes un jour.",
                "C'est aussi la seule chose qui puisse te détruire. Je te demande d'y sauter, de te sacrifier et de rétablir l'équilibre du monde.",
                "Mais cela signifie aussi que ton voyage s'arrête là.",
                "Et à droite, un chemin qui te mènera à ton ami. Mais dès que tu poseras le pied au sol, le monde commencera à se briser.",
                "Si tu n'y arrives pas, comme les tests l'ont montré, ton ami finira par perdre son âme, jusqu'à sa propre fin.",
                "Choisis maintenant, Elin." };
            // Thirteen entries, indices 0 to 12; the shared passage begins at index 2.
            case "Level3_HotelPridePart6": return new[] {
                "Félicitations, Elin. Tu as été plus maligne que moi.",
                "Je suppose que tu veux savoir ce qui se passe.",
                "Eh bien, laisse-moi te dire où tu es. Bienvenue dans… ton âme.",
                "Enfin, celle de ton ami, techniquement, mais tu en es une grande partie. Une partie perdue, qui plus est.",
                "À ton avis, pourquoi es-tu la seule créature de ce monde qui brille encore de chaleur et d'espoir ?",
                "Tu es quelque chose que l'on croyait perdu, tu es la pureté, tu es son enfance.",
                "Cette idée t'est-elle seulement venue ? Que tout ceci est bien plus que le simple voyage d'une héroïne ?",
                "Cette grande créature sombre ? C'est une création de ton ami, une création qui prenait le dessus.",
                "Il était sa part d'ombre, l'exact opposé de toi et de la lumière d'espoir qui t'a guidée jusqu'à la mort.",
                "Mon nom est Orgueil, et aux étages au-dessous de moi se trouvent mes enfants, car nous sommes les péchés capitaux.",
                "Nous avons essayé de te piéger à chaque détour, mais tu sembles en effet assez pure.",
                "Avance vers la droite, et quoi que tu fasses, ne saute pas dans ce feu. Il te détruirait.",
                "Dépêche-toi, Elin. Tu pourrais bien réussir à sauver ton ami, du moins c'est ce que nous espérons tous." };
            // Five entries under the key spelled Receptionist, indices 0 to 4.
            case "Level3_HotelReceptionistPart1": return new[] {
                "Bienvenue au « Motel du Terminus ».",
                "Votre séjour a été réservé à l'avance, en prévision de votre venue.",
                "Nous sommes bien conscients de votre trouble de la parole, c'est pourquoi...",
                "Nous avons installé des interrupteurs de parole spéciaux dans certaines chambres",
                "Nous vous souhaitons un agréable séjour, court si possible." };
            // One entry, index 0.
            case "Level3_HotelReceptionisPart2": return new[] {
                "Propriété d'Orgueil Inc." };
            // One entry, index 0.
            case "Level3_HotelReceptionisPart3": return new[] {
                "MÉCANISME D'AUTODESTRUCTION ENCLENCHÉ." };
            // Eight entries, indices 0 to 7.
            case "Level3_HotelReceptionisPart4": return new[] {
                "Tu es vraiment seule, hein ? De toutes les créatures d'ici, c'est à un robot que tu parles.",
                "Qu'est-ce que tu crois que je peux te dire, bon sang ? Le sens de la vie ? Je ne suis pas Siri.",
                "Ou peut-être veux-tu que je te donne la météo ? Ou que je te prenne un rendez-vous ?",
                "Je ne suis pas une fichue secrétaire, je suis juste un pauvre petit robot qui essaie de gagner sa vie.",
                "J'ai des enfants, tu sais. Tu sais seulement combien coûte l'huile de nos jours ?",
                "Va juste à l'ascenseur et laisse-moi faire mon fichu boulot.",
                "D'abord une demande de divorce, et maintenant ça... Pff, pour qui elle se prend, à me dire que j'ai un problème d'alcool.",
                "Oh, euh, je me suis emporté. Juste... Gardons ça entre nous, d'accord ?" };
            // Four entries, indices 0 to 3.
            case "Level3_HotelSlothPart1": return new[] {
                "Oh, salutations, petite.",
                "Tu es allée loin, ça me surprend, non, vraiment, je pensais que tu finirais morte au fond d'un trou crasseux.",
                "Dis donc, tu dois être fatiguée.",
                "Pourquoi ne pas t'asseoir ici, une minute, et ne rien faire ? Je ne plaisante pas, ne bouge pas le petit doigt." };
            // One entry, index 0.
            case "Level3_HotelSlothPart2": return new[] {
                "Pourquoi es-tu si têtue ? Va-t'en d'ici, la petite princesse voulait te parler à l'étage." };
            // One entry, index 0.
            case "Level3_HotelSlothPart3": return new[] {
                "Tu vois, la paresse paie toujours." };
        }
        // Keys with no case here leave the list empty, so Line falls back to English.
        return null;
    }

    static string[] German(string conversation)
    {
        // Same keys, counts and order as the other language methods; a mismatch in count shifts
        // nothing but leaves the extra indices in English.
        switch (conversation)
        {
            // Four entries, indices 0 to 3.
            case "General_FreeHopePieceTalk": return new[] {
                "Das war eine von meiner Art, danke!",
                "Danke für deine Hilfe, Elin!",
                "Du bist wirklich wundervoll, danke!",
                "Danke, dass du sie gerettet hast!" };
            // Two entries, indices 0 and 1.
            case "Interphase_HopeLightTalk1": return new[] {
                "Schnell! Fang mich!",
                "Wir müssen jemanden retten..." };
            // One entry, index 0.
            case "Interphase_HopeLightTalk2": return new[] {
                "Los geht's, folge mir jetzt!" };
            // Four entries, indices 0 to 3.
            case "Level1_GreedTalk": return new[] {
                "Hey! Fass das nicht an! Das gehört mir!",
                "Ich will alles, ich bin der König, ich sollte uns retten... Hey, hast du etwa gelauscht?",
                "Falls du es vergessen hast: Ich bin der König! Sieh dir meine glänzende Krone an! Und jetzt lass mich in Ruhe.",
                "Gehorche deinem König und lass mich in Ruhe! Und fass nichts an!" };
            // Nine entries; the lone ellipsis keeps index 4 so the rest line up with the other
            // languages.
            case "Level1_HopeLightLastTalk": return new[] {
                "Oh, Liebes, ich wollte dich nie ohne Warnung ihm überlassen...",
                "Das war das dunkle Wesen dieser Welt. Er nimmt uns, was uns am meisten am Herzen liegt",
                "Oh, er hat dir deine Flügel genommen?! Aber...",
                "Aber ohne Flügel kannst du deinen Freund nicht retten!",
                "...",
                "Warte! Die Flügel, die er dir genommen hat, habe ich dir geschenkt. Du kannst deine eigenen noch erwecken...",
                "...aber in so kurzer Zeit ist das fast unmöglich.",
                "Der Schlüssel, um sie zu finden, liegt in dieser Welt. Ich hoffe, du schaffst es rechtzeitig.",
                "Jetzt Kopf hoch! Geh und finde deine Flügel! Rette deinen Freund!" };
            // Three entries, indices 0 to 2.
            case "Level1_HopeLightTalk1": return new[] {
                "Du fragst dich sicher, wer deine Hilfe braucht...",
                "...aber ich glaube, du weißt, wer es ist.",
                "Folge mir einfach, ich bringe dich hin." };
            // Three entries, indices 0 to 2.
            case "Level1_HopeLightTalk2": return new[] {
                "Eine schöne, fürsorgliche Welt, oder?",
                "Aber lass dich nicht täuschen, vor uns lauert Gefahr!",
                "Für diese Reise wirst du deine Flügel brauchen." };
            // One entry, index 0.
            case "Level1_HopeLightTalk3": return new[] {
                "Na bitte! Jetzt geh weiter..." };
            // Four entries, indices 0 to 3.
            case "Level1_SlothTalk": return new[] {
                "Du sollst ihn retten? Hm, lustig...",
                "Ich könnte es tun, aber sich zu bewegen wäre so mühsam, hier ist es schön...",
                "Du bist wirklich die Eine? Dann geh, rette ihn, rette die Welt...",
                "Gott, bist du anstrengend... geh endlich! Lass mich ausruhen..." };
            // Index 4 is picked from killedEye while this array is built, once per Load.
            case "Level2_BigEyedRobotTalk": return new[] {
                "Oh, hallo. Bitte hab keine Angst.",
                "Weißt du, sie haben mich an diese Maschine angeschlossen, damit ich länger lebe, aber ich habe solche Schmerzen.",
                "Ich will nur, dass alles vorbei ist. Ich bezweifle, dass du das verstehst.",
                "Hör zu, siehst du den Schalter da drüben? Benutze ihn, er schaltet die Maschine ab, die mich am Leben hält.",
                PlayerPrefs.GetInt("killedEye", 0) == 1 ? "Hast du mich gerade ernsthaft zurückgeholt? Es gibt einfach keine Hoffnung auf Frieden."
                    : "Bitte, tu es endlich. Benutze den Schalter da drüben, um sie abzuschalten. Ich halte es nicht mehr aus." };
            // Seven entries, indices 0 to 6.
            case "Level2_HopeLightDeathTalk": return new[] {
                "Halt durch!",
                "Ich schaffe das nicht mehr lange. Er kann nicht zerstört werden, aber du hast ihn aufgehalten.",
                "Elin, ich fürchte, dass... Hör zu, du musst aufwachen.",
                "Du musst dich daran erinnern, wie stark du wirklich bist. Breite deine Flügel aus und flieg.",
                "Ich verglühe, meine Zeit geht zu Ende.",
                "Vielen Dank für die schönen Erinnerungen. Ich werde dich nie vergessen.",
                "Vollende, was wir begonnen haben, ich glaube an dich. Leb wohl, alte Freundin, es war schön." };
            // One entry, index 0.
            case "Level2_HopeLightTalk2BeforeBoss": return new[] {
                "Da ist er! Aber wie können wir ihn besiegen?" };
            // Four entries, indices 0 to 3.
            case "Level3_EnvyTalk1": return new[] {
                "Mhm... Das Gras ist auf der anderen Seite so viel dunkler. Ich wünschte, ich wäre dort.",
                "Oh, hallo. Wo kommst du denn her?",
                "Ich mag deine Flügel sehr, ich wünschte, ich hätte solche Flügel.",
                "Ich wünschte, ich wäre so hübsch wie du." };
            // Four entries, indices 0 to 3.
            case "Level3_GluttonyTalk1": return new[] {
                "Hunger, Hunger, ich Hunger! Aber ich nicht darf dich essen! Boss sagt nein-nein.",
                "Du flauschig und fleischig, mmm.",
                "Ich Hunger, seit Freund dunkel, nicht viel zu essen.",
                "Geh weg, oder ich dich fressen." };
            // Two entries, indices 0 and 1.
            case "Level3_HotelAnger": return new[] {
                "Was willst du?! Raus hier! Ich breche dir die Knochen!",
                "Und füttere diesen riesigen Wurm nicht mehr! Er ist schon viel zu fett." };
            // Three entries, indices 0 to 2.
            case "Level3_HotelEnvyPart1": return new[] {
                "Oh, hey Elin.",
                "Ich sehe mir nur mein leeres Zimmer an, es wird nie so gut sein wie die anderen.",
                "Was meinst du? Kann es so gut werden wie die anderen?" };
            // Three entries, indices 0 to 2.
            case "Level3_HotelEnvyPart2": return new[] {
                "Weißt du was? Du hast recht!",
                "Mit ein bisschen Arbeit und Willenskraft kann ich das beste Zimmer überhaupt machen.",
                "Danke, Freundin." };
            // One entry, index 0.
            case "Level3_HotelEnvyPart3": return new[] {
                "Du hast wahrscheinlich recht... Trotzdem danke." };
            // Two entries, indices 0 and 1.
            case "Level3_HotelGluttonyPart1": return new[] {
                "Freundin! Hallo, dir gut geht, nicht?",
                "Ich Hunger, Schalter da drüben, lässt Essen fallen. Füttere mich!" };
            // One entry, index 0.
            case "Level3_HotelGluttonyPart2": return new[] {
                "Mhmm, danke, ich sehr dankbar!" };
            // One entry, index 0.
            case "Level3_HotelGluttonyPart3": return new[] {
                "Na gut, ehrlich gesagt kann ich ganz normal sprechen, aber die Leute geben mir mehr zu essen, wenn ich so rede." };
            // Five entries, indices 0 to 4.
            case "Level3_HotelPridePart1": return new[] {
                "Willkommen, Elin, ich habe dich erwartet. Die anderen haben dir sicher von mir erzählt.",
                "Ich wollte dich kennenlernen, seit du hier einen Fuß hineingesetzt hast.",
                "Ich habe alles über deine sogenannten Errungenschaften gehört. Du bist nicht so schwach, wie ich dachte.",
                "Ich will nur reden. Eigentlich habe ich ein paar Fragen an dich, und ich will, dass du ehrlich antwortest.",
                "Also, ehrlich: Glaubst du, dass du stärker bist als alle hier?" };
            // Three entries, indices 0 to 2.
            case "Level3_HotelPridePart2": return new[] {
                "Interessant, nächste Frage.",
                "Du hast alle Fallen überlistet, die dein Vorgänger aufgestellt hat, und alles besiegt, was dir in den Weg geworfen wurde.",
                "Glaubst du nicht, dass du klüger bist als dein Freund, den du retten willst?" };
            // Two entries, indices 0 and 1.
            case "Level3_HotelPridePart3": return new[] {
                "Hmpf, okay.",
                "Glaubst du nicht, dass du diese Welt und all ihre Reichtümer verdienst, nach allem, was du durchgemacht hast?" };
            // One entry, index 0.
            case "Level3_HotelPridePart4": return new[] {
                "Na gut." };
            // Twenty-four entries, indices 0 to 23, with the passage shared with Part6 from index
            // 6.
            case "Level3_HotelPridePart5": return new[] {
                "Ha-ha-ha-ha...",
                "Du dachtest, du wärst so rein.",
                "Du bist den Sünden der Welt erlegen. Die letzte Prüfung.",
                "Du bist genauso schmutzig und verdorben wie wir alle, du wirst deinen Freund niemals retten.",
                "Weißt du überhaupt, was hier vor sich geht?",
                "Hast du überhaupt darüber nachgedacht, oder hast du nur gedankenlos die Befehle befolgt, die dir alle entgegengespuckt haben?",
                "Nun, warum sage ich dir nicht, wo du bist. Willkommen in… deiner Seele.",
                "Na ja, technisch gesehen in der deines Freundes, aber du bist ein großer Teil davon. Noch dazu ein verlorener.",
                "Was meinst du, warum bist du das einzige Geschöpf in dieser Welt, das noch vor Wärme und Hoffnung leuchtet?",
                "Du bist etwas, das man für verloren hielt, du bist Reinheit, du bist seine Kindheit.",
                "Ist dir dieser Gedanke überhaupt gekommen? Jemals?",
                "Diese große dunkle Kreatur? Sie ist eine Schöpfung deines Freundes, eine, die die Oberhand gewann.",
                "Er war seine Dunkelheit, das genaue Gegenteil von dir und dem Licht der Hoffnung, das dich bis in den Tod geführt hat.",
                "Was glaubst du, wird jetzt passieren, da nichts davon mehr existiert?",
                "Diese Welt ist jetzt aus dem Gleichgewicht, und sie wird zerfallen, mit uns allen darin.",
                "Mein Name ist Hochmut, und auf den Stockwerken unter mir sind meine Kinder, denn wir sind die Todsünden.",
                "Du bist uns erlegen. Und damit bist du von vornherein gescheitert.",
                "Du bist nicht rein genug, um deinen Freund zu retten. Und du wirst es nie sein.",
                "Ich gebe dir eine Wahl: Links ist ein Feuer, das du erschaffen hast, gehütet von deinem Freund in der Hoffnung, dass du eines Tages zurückkehrst.",
                "Es ist auch das Einzige, was dich zerstören kann. Ich bitte dich, hineinzuspringen, dich zu opfern und das Gleichgewicht der Welt wiederherzustellen.",
                "Aber das bedeutet auch, dass deine Reise dort endet.",
                "Und rechts ein Weg, der dich zu deinem Freund führt. Aber sobald du den Boden betrittst, wird die Welt zu zerbrechen beginnen.",
                "Wenn du es nicht schaffst, wie die Prüfungen gezeigt haben, wird dein Freund endgültig seelenlos werden, bis zu seinem eigenen Ende.",
                "Wähle jetzt, Elin." };
            // Thirteen entries; the shared passage starts at index 2.
            case "Level3_HotelPridePart6": return new[] {
                "Glückwunsch, Elin. Du hast sogar mich überlistet.",
                "Ich nehme an, du willst wissen, was hier vor sich geht.",
                "Nun, warum sage ich dir nicht, wo du bist. Willkommen in… deiner Seele.",
                "Na ja, technisch gesehen in der deines Freundes, aber du bist ein großer Teil davon. Noch dazu ein verlorener.",
                "Was meinst du, warum bist du das einzige Geschöpf in dieser Welt, das noch vor Wärme und Hoffnung leuchtet?",
                "Du bist etwas, das man für verloren hielt, du bist Reinheit, du bist seine Kindheit.",
                "Ist dir dieser Gedanke überhaupt gekommen? Dass das hier mehr ist als nur die Reise einer Heldin?",
                "Diese große dunkle Kreatur? Sie ist eine Schöpfung deines Freundes, eine, die die Oberhand gewann.",
                "Er war seine Dunkelheit, das genaue Gegenteil von dir und dem Licht der Hoffnung, das dich bis in den Tod geführt hat.",
                "Mein Name ist Hochmut, und auf den Stockwerken unter mir sind meine Kinder, denn wir sind die Todsünden.",
                "Wir haben versucht, dich auf Schritt und Tritt hereinzulegen, aber du scheinst tatsächlich rein genug zu sein.",
                "Geh nach rechts, und was auch immer du tust, spring nicht in dieses Feuer. Es würde dich zerstören.",
                "Beeil dich, Elin. Vielleicht kannst du deinen Freund wirklich retten, oder zumindest hoffen wir das alle." };
            // Five entries, indices 0 to 4.
            case "Level3_HotelReceptionistPart1": return new[] {
                "Willkommen im „Motel Endstation“.",
                "Ihr Besuch wurde vorausschauend im Voraus gebucht.",
                "Wir sind uns Ihrer Sprachbehinderung wohl bewusst, daher...",
                "Wir haben in einigen Zimmern spezielle Sprechschalter angebracht",
                "Genießen Sie Ihren hoffentlich kurzen Aufenthalt." };
            // One entry, index 0.
            case "Level3_HotelReceptionisPart2": return new[] {
                "Eigentum der Hochmut Inc." };
            // One entry, index 0.
            case "Level3_HotelReceptionisPart3": return new[] {
                "SELBSTZERSTÖRUNGSMECHANISMUS AKTIVIERT." };
            // Eight entries, indices 0 to 7.
            case "Level3_HotelReceptionisPart4": return new[] {
                "Du bist wirklich einsam, was? Von allen Geschöpfen hier redest du ausgerechnet mit einem Roboter.",
                "Was zum Teufel glaubst du, kann ich dir sagen? Den Sinn des Lebens? Ich bin nicht Siri.",
                "Oder soll ich dir vielleicht das Wetter sagen? Oder einen Termin vereinbaren?",
                "Ich bin keine verdammte Sekretärin, ich bin nur ein trauriger kleiner Roboter, der versucht, sich seinen Lebensunterhalt zu verdienen.",
                "Ich habe Kinder, weißt du? Weißt du überhaupt, wie viel Öl heutzutage kostet?",
                "Geh einfach zum Aufzug und lass mich meinen verdammten Job machen.",
                "Erst ein Scheidungsantrag, jetzt das... Pff, wer ist sie, mir zu sagen, ich hätte ein Alkoholproblem.",
                "Oh, äh, ich habe mich hinreißen lassen. Einfach... Das bleibt unter uns, ja?" };
            // Four entries, indices 0 to 3.
            case "Level3_HotelSlothPart1": return new[] {
                "Oh, sei gegrüßt, Kleines.",
                "Du bist weit gekommen, ich bin überrascht, nein, wirklich, ich dachte, du würdest tot in irgendeinem dreckigen Loch enden.",
                "Sag mal, du musst müde sein.",
                "Warum setzt du dich nicht einfach hierher, für eine Minute, und tust nichts? Ich meine es ernst, beweg einfach keinen Muskel." };
            // One entry, index 0.
            case "Level3_HotelSlothPart2": return new[] {
                "Warum bist du so stur? Verschwinde von hier, die kleine Prinzessin wollte oben mit dir reden." };
            // One entry, index 0.
            case "Level3_HotelSlothPart3": return new[] {
                "Siehst du, Faulheit zahlt sich immer aus." };
        }
        // A key without a case gives null, which Load treats as no lines.
        return null;
    }

    static string[] Russian(string conversation)
    {
        // Same keys, counts and order as the other language methods.
        switch (conversation)
        {
            // Four entries, indices 0 to 3.
            case "General_FreeHopePieceTalk": return new[] {
                "Это была одна из моего рода, спасибо!",
                "Спасибо за помощь, Элин!",
                "Ты правда чудесная, спасибо!",
                "Спасибо, что спасла её!" };
            // Two entries, indices 0 and 1.
            case "Interphase_HopeLightTalk1": return new[] {
                "Скорее! Поймай меня!",
                "Нам нужно кое-кого спасти..." };
            // One entry, index 0.
            case "Interphase_HopeLightTalk2": return new[] {
                "Ну, вперёд, теперь следуй за мной!" };
            // Four entries, indices 0 to 3.
            case "Level1_GreedTalk": return new[] {
                "Эй! Не трогай! Это моё!",
                "Я хочу всё, я король, это я должен нас спасти... Эй, ты что, подслушивала?",
                "Если ты забыла, я король! Посмотри на мою сверкающую корону! А теперь оставь меня в покое.",
                "Слушайся своего короля и оставь меня в покое! И ничего не трогай!" };
            // Nine entries, with the ellipsis-only line holding index 4.
            case "Level1_HopeLightLastTalk": return new[] {
                "Ох, милая, у меня и в мыслях не было оставить тебя ему без предупреждения...",
                "Это была тёмная сущность этого мира. Он забирает то, что нам дороже всего",
                "Ох, он забрал твои крылья?! Но...",
                "Но без крыльев ты не спасёшь своего друга!",
                "...",
                "Постой! Крылья, которые он забрал, были моим подарком тебе. Ты ещё можешь пробудить свои собственные...",
                "...но за такое короткое время это почти невозможно.",
                "Ключ к ним находится в этом мире. Надеюсь, ты успеешь вовремя.",
                "А теперь выше нос! Иди и найди свои крылья! Спаси своего друга!" };
            // Three entries, indices 0 to 2.
            case "Level1_HopeLightTalk1": return new[] {
                "Ты, наверное, гадаешь, кому нужна твоя помощь...",
                "...но, думаю, ты знаешь, кто это.",
                "Просто следуй за мной, я отведу тебя туда." };
            // Three entries, indices 0 to 2.
            case "Level1_HopeLightTalk2": return new[] {
                "Прекрасный, заботливый мир, правда?",
                "Но не обманывайся, впереди опасность!",
                "В этом путешествии тебе понадобятся крылья." };
            // One entry, index 0.
            case "Level1_HopeLightTalk3": return new[] {
                "Вот так! А теперь иди дальше..." };
            // Four entries, indices 0 to 3.
            case "Level1_SlothTalk": return new[] {
                "Это ты должна его спасти? Хм, забавно...",
                "Я бы и сам мог, но двигаться так лень, здесь же хорошо...",
                "Ты правда та самая? Тогда иди, спаси его, спаси мир...",
                "Боже, какая же ты зануда... иди уже! Дай мне отдохнуть..." };
            // Five entries; killedEye read as 1 at load time selects the other text for index 4.
            case "Level2_BigEyedRobotTalk": return new[] {
                "О, привет. Пожалуйста, не бойся.",
                "Знаешь, меня подключили к этой машине, чтобы я жил дольше, но мне так больно.",
                "Я просто хочу, чтобы всё закончилось. Вряд ли ты поймёшь.",
                "Слушай, видишь вон тот рубильник? Используй его, он выключит машину, которая поддерживает во мне жизнь.",
                PlayerPrefs.GetInt("killedEye", 0) == 1 ? "Ты что, серьёзно вернула меня обратно? Видно, покоя мне не видать."
                    : "Пожалуйста, просто сделай это. Выключи её вон тем рубильником. Я больше не могу это терпеть." };
            // Seven entries, indices 0 to 6.
            case "Level2_HopeLightDeathTalk": return new[] {
                "Держись!",
                "Я не смогу долго это выдерживать. Его нельзя уничтожить, но ты его замедлила.",
                "Элин, боюсь, что... Послушай, тебе нужно проснуться.",
                "Ты должна вспомнить, насколько ты сильна на самом деле. Расправь крылья и лети.",
                "Я угасаю, моё время подходит к концу.",
                "Спасибо тебе за тёплые воспоминания. Я всегда буду тебя помнить.",
                "Закончи то, что мы начали, я верю в тебя. Прощай, старый друг, было здорово." };
            // One entry, index 0.
            case "Level2_HopeLightTalk2BeforeBoss": return new[] {
                "Вот он! Но как нам его одолеть?" };
            // Four entries, indices 0 to 3.
            case "Level3_EnvyTalk1": return new[] {
                "Мгм... На той стороне трава куда темнее. Вот бы мне туда.",
                "О, привет. Откуда ты взялась?",
                "Мне очень нравятся твои крылья, вот бы мне такие же.",
                "Вот бы мне твою красоту." };
            // Four entries, indices 0 to 3.
            case "Level3_GluttonyTalk1": return new[] {
                "Голодный, голодный, моя голодный! Но моя не можно есть тебя! Босс говорит нет-нет.",
                "Ты пушистая и мясистая, ммм.",
                "Моя голодный с тех пор, как друг тёмный, мало еды.",
                "Уходи, или моя тебя съесть." };
            // Two entries, indices 0 and 1.
            case "Level3_HotelAnger": return new[] {
                "Чего тебе надо?! Убирайся! Я тебе все кости переломаю!",
                "И хватит кормить этого гигантского червя! Он и так слишком толстый." };
            // Three entries, indices 0 to 2.
            case "Level3_HotelEnvyPart1": return new[] {
                "О, привет, Элин.",
                "Я просто смотрю на свою пустую комнату, она никогда не будет такой же хорошей, как другие.",
                "Как думаешь? Может она стать такой же хорошей, как остальные?" };
            // Three entries, indices 0 to 2.
            case "Level3_HotelEnvyPart2": return new[] {
                "Знаешь что? Ты права!",
                "Немного труда и силы воли, и у меня будет лучшая комната на свете.",
                "Спасибо, подруга." };
            // One entry, index 0.
            case "Level3_HotelEnvyPart3": return new[] {
                "Наверное, ты права... Всё равно спасибо." };
            // Two entries, indices 0 and 1.
            case "Level3_HotelGluttonyPart1": return new[] {
                "Друг! Привет, ты хорошо, нет?",
                "Моя голодный, рубильник там, еда падает. Покорми меня!" };
            // One entry, index 0.
            case "Level3_HotelGluttonyPart2": return new[] {
                "Ммм, спасибо, моя очень благодарный!" };
            // One entry, index 0.
            case "Level3_HotelGluttonyPart3": return new[] {
                "Ладно, честно говоря, я умею нормально разговаривать, но когда я так говорю, мне дают больше еды." };
            // Five entries, indices 0 to 4.
            case "Level3_HotelPridePart1": return new[] {
                "Добро пожаловать, Элин, я давно тебя жду. Остальные, должно быть, рассказали тебе обо мне.",
                "Мне хотелось встретиться с тобой с той самой минуты, как ты ступила сюда.",
                "Мне всё известно о твоих так называемых достижениях. Ты не такая слабая, как мне казалось.",
                "Я просто хочу поговорить. Вообще-то у меня к тебе несколько вопросов, и я хочу, чтобы ты отвечала честно.",
                "Итак, честно: ты считаешь, что ты сильнее всех здесь?" };
            // Three entries, indices 0 to 2.
            case "Level3_HotelPridePart2": return new[] {
                "Интересно, следующий вопрос.",
                "Ты перехитрила все ловушки, расставленные тем, кто был до тебя, и одолела всё, что встало у тебя на пути.",
                "Не думаешь ли ты, что ты умнее своего друга, которого пытаешься спасти?" };
            // Two entries, indices 0 and 1.
            case "Level3_HotelPridePart3": return new[] {
                "Хм, ладно.",
                "Не думаешь ли ты, что заслуживаешь этот мир и все его богатства после всего, через что ты прошла?" };
            // One entry, index 0.
            case "Level3_HotelPridePart4": return new[] {
                "Хорошо." };
            case "Level3_HotelPridePart5": return new[] {
                "Ха-ха-ха-ха...",
                "Ты думала, что ты такая чистая.",
                "Ты поддалась грехам этого мира. Последнее испытание.",
                "Ты такая же грязная и испорченная, как и все мы, ты никогда не спасёшь своего друга.",
                "Ты хоть знаешь, что происходит?",
                "Ты хоть задумывалась об этом, или просто бездумно выполняла приказы, которые все тебе бросали?",
                "Что ж, давай я скажу тебе, где ты. Добро пожаловать… в твою душу.",
                "Ну, формально в душу твоего друга, но ты большая её часть. К тому же потерянная.",
                "Как думаешь, почему ты единственное существо в этом мире, которое всё ещё светится теплом и надеждой?",
                "Ты то, что считалось потерянным, ты чистота, ты его детство.",
                "Тебе хоть раз приходила в голову эта мысль? Хоть когда-нибудь?",
                "Это большое тёмное существо? Его создал твой друг, и оно брало над ним верх.",
                "Он был его тьмой, полной противоположностью тебе и свету надежды, что вёл тебя до самой смерти.",
                "Как думаешь, что будет теперь, когда ничего этого больше нет?",
                "Этот мир теперь потерял равновесие, и он рухнет вместе со всеми нами.",
                "Моё имя — Гордыня, а на этажах подо мной мои дети, ведь мы — смертные грехи.",
                "Ты поддалась нам. А значит, ты уже проиграла.",
                "Ты недостаточно чиста, чтобы спасти своего друга. И никогда не будешь.",
                "Я дам тебе выбор: слева огонь, который ты создала и который хранил твой друг в надежде, что однажды ты вернёшься.",
                "Это и единственное, что может тебя уничтожить. Я прошу тебя прыгнуть в него, пожертвовать собой и вернуть миру равновесие.",
                "Но это также значит, что там твой путь и закончится.",
                "А справа путь, который приведёт тебя к твоему другу. Но как только ты ступишь на землю, мир начнёт рушиться.",
                "Если ты не справишься, как показали испытания, твой друг окончательно лишится души, до самой своей гибели.",
                "Выбирай, Элин." };
            // Thirteen entries, indices 0 to 12; its indices 2 to 8 hold the lines at 6 to 12 of
            // Part5.
            case "Level3_HotelPridePart6": return new[] {
                "Поздравляю, Элин. Ты перехитрила даже меня.",
                "Полагаю, ты хочешь знать, что происходит.",
                "Что ж, давай я скажу тебе, где ты. Добро пожаловать… в твою душу.",
                "Ну, формально в душу твоего друга, но ты большая её часть. К тому же потерянная.",
                "Как думаешь, почему ты единственное существо в этом мире, которое всё ещё светится теплом и надеждой?",
                "Ты то, что считалось потерянным, ты чистота, ты его детство.",
                "Тебе хоть раз приходила в голову эта мысль? Что это нечто большее, чем просто путь героя?",
                "Это большое тёмное существо? Его создал твой друг, и оно брало над ним верх.",
                "Он был его тьмой, полной противоположностью тебе и свету надежды, что вёл тебя до самой смерти.",
                "Моё имя — Гордыня, а на этажах подо мной мои дети, ведь мы — смертные грехи.",
                "Мы пытались обмануть тебя на каждом шагу, но ты и правда, похоже, достаточно чиста.",
                "Иди направо и, что бы ни случилось, не прыгай в этот огонь. Он тебя уничтожит.",
                "Поспеши, Элин. Возможно, ты и правда сможешь спасти своего друга, по крайней мере, мы все на это надеемся." };
            // Five entries, indices 0 to 4.
            case "Level3_HotelReceptionistPart1": return new[] {
                "Добро пожаловать в мотель «Конечная остановка».",
                "Ваш визит был заранее забронирован в ожидании вашего прибытия.",
                "Нам хорошо известно о вашем нарушении речи, поэтому...",
                "Мы установили в некоторых комнатах специальные речевые переключатели",
                "Приятного вам, надеемся, недолгого пребывания." };
            // One entry, index 0.
            case "Level3_HotelReceptionisPart2": return new[] {
                "Собственность корпорации «Гордыня»." };
            // One entry, index 0.
            case "Level3_HotelReceptionisPart3": return new[] {
                "МЕХАНИЗМ САМОУНИЧТОЖЕНИЯ ЗАПУЩЕН." };
            // Eight entries, indices 0 to 7.
            case "Level3_HotelReceptionisPart4": return new[] {
                "Тебе и правда одиноко, да? Из всех здешних существ ты разговариваешь с роботом.",
                "Что, чёрт возьми, я, по-твоему, могу тебе сказать? Смысл жизни? Я тебе не Siri.",
                "Или, может, тебе сказать прогноз погоды? Или записать на приём?",
                "Я не какой-то там секретарь, я просто грустный маленький робот, который пытается заработать на жизнь.",
                "У меня, между прочим, дети. Ты вообще знаешь, сколько сейчас стоит масло?",
                "Просто иди к лифту и дай мне делать мою чёртову работу.",
                "Сначала заявление на развод, теперь это... Пф, кто она такая, чтобы говорить, что у меня проблемы с выпивкой.",
                "Ох, э-э, я увлёкся. Просто... Пусть это останется между нами, ладно?" };
            // Four entries, indices 0 to 3.
            case "Level3_HotelSlothPart1": return new[] {
                "О, приветствую, малышка.",
                "Ты забралась далеко, удивительно, нет, правда, мне казалось, ты так и сгинешь в какой-нибудь грязной яме.",
                "Слушай, ты, наверное, устала.",
                "Почему бы тебе просто не посидеть здесь минутку и ничего не делать? Я серьёзно, просто не шевели ни единым мускулом." };
            // One entry, index 0.
            case "Level3_HotelSlothPart2": return new[] {
                "Почему ты такая упрямая? Уходи отсюда, маленькая принцесса хотела поговорить с тобой наверху." };
            // One entry, index 0.
            case "Level3_HotelSlothPart3": return new[] {
                "Видишь, лень всегда окупается." };
        }
        // Keys without a case fall through to this null, and Line then shows English.
        return null;
    }

    /// <summary>
    /// Spanish is the last language Load switches on; its keys, counts and order follow the other
    /// four.
    /// </summary>
    static string[] Spanish(string conversation)
    {
        switch (conversation)
        {
            // Four entries, indices 0 to 3.
            case "General_FreeHopePieceTalk": return new[] {
                "¡Esa era una de los míos, gracias!",
                "¡Gracias por ayudar, Elin!",
                "¡De verdad eres maravillosa, gracias!",
                "¡Gracias por salvarla!" };
            // Two entries, indices 0 and 1.
            case "Interphase_HopeLightTalk1": return new[] {
                "¡Rápido! ¡Atrápame!",
                "Tenemos que salvar a alguien..." };
            // One entry, index 0.
            case "Interphase_HopeLightTalk2": return new[] {
                "¡Allá vamos, sígueme ahora!" };
            // Four entries, indices 0 to 3.
            case "Level1_GreedTalk": return new[] {
                "¡Eh! ¡No toques eso! ¡Es mío!",
                "Lo quiero todo, soy el rey, debería ser yo quien nos salve... Eh, ¿estabas escuchando a escondidas?",
                "Por si no lo recuerdas, ¡soy el rey! ¡Mira mi brillante corona! Ahora déjame en paz.",
                "¡Obedece a tu rey y déjame en paz! ¡Y no toques nada!" };
            // Nine entries; the ellipsis-only line stays at index 4 here too.
            case "Level1_HopeLightLastTalk": return new[] {
                "Oh, cariño, nunca quise dejarte con él sin avisarte...",
                "Esa era la entidad oscura de este mundo. Se lleva lo que más queremos",
                "Oh, ¡¿te quitó las alas?! Pero...",
                "¡Pero no puedes salvar a tu amigo sin alas!",
                "...",
                "¡Espera! Esas alas que te quitó te las regalé yo. Aún puedes despertar las tuyas...",
                "...pero eso es casi imposible en tan poco tiempo.",
                "La clave para encontrarlas está dentro de este mundo, espero que llegues a tiempo.",
                "¡Ahora ánimo! ¡Ve a buscar tus alas! ¡Salva a tu amigo!" };
            // Three entries, indices 0 to 2.
            case "Level1_HopeLightTalk1": return new[] {
                "Debes de estar preguntándote quién necesita tu ayuda...",
                "...pero creo que sabes quién es.",
                "Solo sígueme, te llevaré allí." };
            // Three entries, indices 0 to 2.
            case "Level1_HopeLightTalk2": return new[] {
                "Un mundo hermoso y acogedor, ¿verdad?",
                "Pero no te dejes engañar, ¡el peligro acecha más adelante!",
                "Necesitarás tus alas para este viaje." };
            // One entry, index 0.
            case "Level1_HopeLightTalk3": return new[] {
                "¡Eso es! Ahora sigue adelante..." };
            // Four entries, indices 0 to 3.
            case "Level1_SlothTalk": return new[] {
                "¿Tú eres quien debe salvarlo? Vaya, qué gracioso...",
                "Podría hacerlo yo, pero moverme sería un fastidio, aquí se está bien...",
                "¿De verdad eres tú la elegida? Entonces ve, sálvalo, salva el mundo...",
                "Dios, qué pesada eres... ¡vete ya! Déjame descansar..." };
            // Five entries; as in each language, index 4 depends on killedEye at the moment of
            // loading.
            case "Level2_BigEyedRobotTalk": return new[] {
                "Oh, hola. Por favor, no tengas miedo.",
                "Verás, me conectaron a esta máquina para que viva más tiempo, pero sufro muchísimo.",
                "Solo quiero que todo termine, dudo que lo entiendas.",
                "Escucha, ¿ves ese interruptor de allí? Úsalo, apagará la máquina que me mantiene con vida.",
                PlayerPrefs.GetInt("killedEye", 0) == 1 ? "¿En serio acabas de traerme de vuelta? Simplemente no hay esperanza de paz."
                    : "Por favor, hazlo ya. Usa ese interruptor de allí para apagarla. No lo soporto más." };
            // Seven entries, indices 0 to 6.
            case "Level2_HopeLightDeathTalk": return new[] {
                "¡Aguanta!",
                "No puedo seguir con esto mucho más. No se le puede destruir, pero lo has frenado.",
                "Elin, me temo que... Mira, necesitas despertar.",
                "Tienes que recordar lo poderosa que eres en realidad. Despliega tus alas y vuela.",
                "Me estoy apagando, mi tiempo está llegando a su fin.",
                "Muchas gracias por los bonitos recuerdos. Siempre te recordaré.",
                "Termina lo que empezamos, creo en ti. Adiós, vieja amiga, ha sido bonito." };
            // One entry, index 0.
            case "Level2_HopeLightTalk2BeforeBoss": return new[] {
                "¡Ahí está! Pero ¿cómo podemos derribarlo?" };
            // Four entries, indices 0 to 3.
            case "Level3_EnvyTalk1": return new[] {
                "Mmm... La hierba es mucho más oscura al otro lado. Ojalá estuviera allí.",
                "Oh, hola. ¿De dónde has salido?",
                "Me encantan tus alas, ojalá tuviera unas alas así.",
                "Ojalá tuviera tu belleza." };
            // Four entries, indices 0 to 3.
            case "Level3_GluttonyTalk1": return new[] {
                "¡Hambre, hambre, yo hambre! ¡Pero yo no poder comerte! Jefe dice no-no.",
                "Tú esponjosa y carnosa, mmm.",
                "Yo hambre desde amigo oscuro, no mucho para comer.",
                "Vete, o yo comerte." };
            // Two entries, indices 0 and 1.
            case "Level3_HotelAnger": return new[] {
                "¡¿Qué quieres?! ¡Fuera! ¡Te romperé los huesos!",
                "Además, ¡no le des más de comer a ese gusano gigante! Ya está demasiado gordo." };
            // Three entries, indices 0 to 2.
            case "Level3_HotelEnvyPart1": return new[] {
                "Oh, hola, Elin.",
                "Solo estoy mirando mi habitación vacía, nunca será tan buena como las demás.",
                "¿Tú qué crees? ¿Puede llegar a ser tan buena como las demás?" };
            // Three entries, indices 0 to 2.
            case "Level3_HotelEnvyPart2": return new[] {
                "¿Sabes qué? ¡Tienes razón!",
                "Con un poco de trabajo y fuerza de voluntad, puedo hacer la mejor habitación de todas.",
                "Gracias, amiga." };
            // One entry, index 0.
            case "Level3_HotelEnvyPart3": return new[] {
                "Probablemente tengas razón... Gracias de todos modos." };
            // Two entries, indices 0 and 1.
            case "Level3_HotelGluttonyPart1": return new[] {
                "¡Amiga! Hola, tú bien, ¿no?",
                "Yo hambre, interruptor allí, suelta comida. ¡Dame de comer!" };
            // One entry, index 0.
            case "Level3_HotelGluttonyPart2": return new[] {
                "Mmm, gracias, ¡yo mucho agradecido!" };
            // One entry, index 0.
            case "Level3_HotelGluttonyPart3": return new[] {
                "Vale, la verdad es que puedo hablar normalmente, pero la gente me da más comida cuando hablo así." };
            // Five entries, indices 0 to 4.
            case "Level3_HotelPridePart1": return new[] {
                "Bienvenida, Elin, te estaba esperando. Los demás te habrán hablado de mí.",
                "He querido conocerte desde que pusiste un pie aquí.",
                "He oído todo sobre tus supuestos logros. No eres tan débil como pensaba.",
                "Solo quiero hablar. En realidad, tengo unas preguntas para ti, y quiero que respondas con sinceridad.",
                "Bien, sinceramente, ¿crees que eres más fuerte que todos los que están aquí?" };
            // Three entries, indices 0 to 2.
            case "Level3_HotelPridePart2": return new[] {
                "Interesante, siguiente pregunta.",
                "Has burlado todas las trampas que puso el que vino antes, has vencido todo lo que te han lanzado.",
                "¿No crees que eres más lista que tu amigo, al que intentas salvar?" };
            // Two entries, indices 0 and 1.
            case "Level3_HotelPridePart3": return new[] {
                "Hmph, de acuerdo.",
                "¿No crees que mereces este mundo y todas sus riquezas después de todo lo que has pasado?" };
            // One entry, index 0.
            case "Level3_HotelPridePart4": return new[] {
                "Muy bien." };
            // Twenty-four entries, indices 0 to 23; the shared passage begins at index 6.
            case "Level3_HotelPridePart5": return new[] {
                "Ja-ja-ja-ja...",
                "Creías que eras tan pura.",
                "Has sucumbido a los pecados del mundo. La prueba final.",
                "Eres tan sucia y corrupta como el resto de nosotros, nunca salvarás a tu amigo.",
                "¿Acaso sabes lo que está pasando?",
                "¿Siquiera lo has pensado, o solo has obedecido sin pensar las órdenes que todos te escupían?",
                "Bueno, ¿por qué no te digo dónde estás? Bienvenida a… tu alma.",
                "Bueno, técnicamente la de tu amigo, pero tú eres una gran parte de ella. Una parte perdida, además.",
                "¿Qué crees, por qué eres la única criatura de este mundo que aún brilla con calidez y esperanza?",
                "Eres algo que se creía perdido, eres la pureza, eres su infancia.",
                "¿Alguna vez se te ha ocurrido esa idea? ¿Alguna vez?",
                "¿Esa gran criatura oscura? Es una creación de tu amigo, una que se estaba apoderando de él.",
                "Él era su oscuridad, era exactamente lo opuesto a ti y a la luz de esperanza que te ha guiado hasta la muerte.",
                "¿Qué crees que pasará ahora que nada de eso existe?",
                "Este mundo está desequilibrado, y se derrumbará con todos nosotros dentro.",
                "Mi nombre es Soberbia, y en los pisos bajo mí están mis hijos, pues somos los pecados capitales.",
                "Has sucumbido a nosotros. Y por eso has fracasado por defecto.",
                "No eres lo bastante pura para salvar a tu amigo. Y nunca lo serás.",
                "Te daré una opción: a la izquierda hay un fuego que tú creaste, guardado por tu amigo con la esperanza de que algún día volvieras.",
                "También es lo único que puede destruirte. Te pido que saltes a él, que te sacrifiques y devuelvas el equilibrio al mundo.",
                "Pero eso también significa que tu viaje termina ahí.",
                "Y a la derecha, un camino que te llevará hasta tu amigo. Pero, en cuanto pongas un pie en el suelo, el mundo empezará a hacerse añicos.",
                "Si no puedes hacerlo, como han demostrado las pruebas, tu amigo acabará perdiendo su alma hasta su propio fin.",
                "Elige ahora, Elin." };
            // Thirteen entries; the shared passage begins at index 2.
            case "Level3_HotelPridePart6": return new[] {
                "Enhorabuena, Elin. Has sido más lista incluso que yo.",
                "Supongo que quieres saber lo que está pasando.",
                "Bueno, ¿por qué no te digo dónde estás? Bienvenida a… tu alma.",
                "Bueno, técnicamente la de tu amigo, pero tú eres una gran parte de ella. Una parte perdida, además.",
                "¿Qué crees, por qué eres la única criatura de este mundo que aún brilla con calidez y esperanza?",
                "Eres algo que se creía perdido, eres la pureza, eres su infancia.",
                "¿Alguna vez se te ha ocurrido esa idea? ¿Que esto es algo más que el simple viaje de una heroína?",
                "¿Esa gran criatura oscura? Es una creación de tu amigo, una que se estaba apoderando de él.",
                "Él era su oscuridad, era exactamente lo opuesto a ti y a la luz de esperanza que te ha guiado hasta la muerte.",
                "Mi nombre es Soberbia, y en los pisos bajo mí están mis hijos, pues somos los pecados capitales.",
                "Hemos intentado engañarte a cada paso, pero de verdad pareces lo bastante pura.",
                "Sigue hacia la derecha y, hagas lo que hagas, no saltes a ese fuego. Te destruiría.",
                "Date prisa, Elin. Quizá sí puedas salvar a tu amigo, o al menos eso esperamos todos." };
            // Five entries, indices 0 to 4.
            case "Level3_HotelReceptionistPart1": return new[] {
                "Le damos la bienvenida al «Motel Final de Trayecto».",
                "Su visita ha sido reservada por adelantado, en previsión.",
                "Somos muy conscientes de su discapacidad del habla, por lo tanto...",
                "Hemos colocado interruptores de habla especiales en algunas habitaciones",
                "Disfrute de su, esperemos, breve estancia." };
            // One entry, index 0.
            case "Level3_HotelReceptionisPart2": return new[] {
                "Propiedad de Soberbia Inc." };
            // One entry, index 0.
            case "Level3_HotelReceptionisPart3": return new[] {
                "MECANISMO DE AUTODESTRUCCIÓN ACTIVADO." };
            // Eight entries, indices 0 to 7.
            case "Level3_HotelReceptionisPart4": return new[] {
                "De verdad estás sola, ¿eh? De todas las criaturas de aquí, le hablas a un robot.",
                "¿Qué demonios crees que puedo decirte? ¿El sentido de la vida? No soy Siri.",
                "¿O quizá quieres que te diga el tiempo? ¿O que te programe una cita?",
                "No soy ningún maldito secretario, solo soy un pobre robotito triste que intenta ganarse la vida.",
                "Tengo hijos, ¿sabes? ¿Tienes idea de lo que cuesta el aceite hoy en día?",
                "Ve al ascensor y déjame hacer mi maldito trabajo.",
                "Primero una petición de divorcio, y ahora esto... Pff, quién es ella para decirme que tengo un problema con la bebida.",
                "Oh, uf, me he dejado llevar. Solo... Que esto quede entre nosotros, ¿vale?" };
            // Four entries, indices 0 to 3.
            case "Level3_HotelSlothPart1": return new[] {
                "Oh, saludos, pequeña.",
                "Has llegado lejos, me sorprende, no, de verdad, pensaba que acabarías muerta en algún agujero sucio.",
                "Oye, debes de estar cansada.",
                "¿Por qué no te sientas aquí un minuto y no haces nada? Lo digo en serio, no muevas ni un músculo." };
            // One entry, index 0.
            case "Level3_HotelSlothPart2": return new[] {
                "¿Por qué eres tan terca? Vete de aquí, la pequeña princesa quería hablar contigo arriba." };
            // One entry, index 0.
            case "Level3_HotelSlothPart3": return new[] {
                "Ya ves, la pereza siempre compensa." };
        }
        // Null here, as in each language method, leaves the list empty after Load's clear.
        return null;
    }
}
