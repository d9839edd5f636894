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
    public static int noOrdinaryTextIndex;
    static List<string> lines = new List<string>();

    public static void ClearAllLists()
    {
        lines.Clear();
    }

    /// <summary>
    /// The loaded line at the current index, or the queued English line when none is loaded for it.
    /// </summary>
    public static string Line(string english)
    {
        int index = noOrdinaryText ? noOrdinaryTextIndex : CutsceneDialog.currentSentenceIndex;
        if (index >= 0 && index < lines.Count)
            return lines[index];
        return english;
    }

    static void Load(string conversation)
    {
        lines.Clear();
        string[] loaded = null;
        switch (PlayerPrefs.GetString("Language", "English"))
        {
            case "Simplified Chinese": loaded = Chinese(conversation); break;
            case "French": loaded = French(conversation); break;
            case "German": loaded = German(conversation); break;
            case "Russian": loaded = Russian(conversation); break;
            case "Spanish": loaded = Spanish(conversation); break;
        }
        if (loaded != null)
            lines.AddRange(loaded);
    }

    public static void General_FreeHopePieceTalk() { Load("General_FreeHopePieceTalk"); }
    public static void Interphase_HopeLightTalk1() { Load("Interphase_HopeLightTalk1"); }
    public static void Interphase_HopeLightTalk2() { Load("Interphase_HopeLightTalk2"); }
    public static void Level1_GreedTalk() { Load("Level1_GreedTalk"); }
    public static void Level1_HopeLightLastTalk() { Load("Level1_HopeLightLastTalk"); }
    public static void Level1_HopeLightTalk1() { Load("Level1_HopeLightTalk1"); }
    public static void Level1_HopeLightTalk2() { Load("Level1_HopeLightTalk2"); }
    public static void Level1_HopeLightTalk3() { Load("Level1_HopeLightTalk3"); }
    public static void Level1_SlothTalk() { Load("Level1_SlothTalk"); }
    public static void Level2_BigEyedRobotTalk() { Load("Level2_BigEyedRobotTalk"); }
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
    public static void Level3_HotelReceptionistPart1() { Load("Level3_HotelReceptionistPart1"); }
    public static void Level3_HotelReceptionisPart2() { Load("Level3_HotelReceptionisPart2"); }
    public static void Level3_HotelReceptionisPart3() { Load("Level3_HotelReceptionisPart3"); }
    public static void Level3_HotelReceptionisPart4() { Load("Level3_HotelReceptionisPart4"); }
    public static void Level3_HotelSlothPart1() { Load("Level3_HotelSlothPart1"); }
    public static void Level3_HotelSlothPart2() { Load("Level3_HotelSlothPart2"); }
    public static void Level3_HotelSlothPart3() { Load("Level3_HotelSlothPart3"); }

    static string[] Chinese(string conversation)
    {
        switch (conversation)
        {
        }
        return null;
    }

    static string[] French(string conversation)
    {
        switch (conversation)
        {
        }
        return null;
    }

    static string[] German(string conversation)
    {
        switch (conversation)
        {
        }
        return null;
    }

    static string[] Russian(string conversation)
    {
        switch (conversation)
        {
        }
        return null;
    }

    static string[] Spanish(string conversation)
    {
        switch (conversation)
        {
        }
        return null;
    }
}
