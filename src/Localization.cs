/*
 * Holds the UI strings for two languages and returns the one that matches the device language. The
 * single instance inst is built when the class is first used, and its constructor fills a
 * dictionary that maps each key to a StrFormat pair. GetString looks up a key and picks RuBody or
 * EngBody through GetLanguage. Components such as L18n call Localization.inst.GetString(key) from
 * Start. Keys are case-sensitive, and a missing key yields the literal "parse error" rather than
 * an exception.
 */
using UnityEngine;
using System.Collections.Generic;

public class Localization
{
    /// <summary>
    /// The static initializer creates the one shared instance, so the whole table is built once, on
    /// first access to the class, before any GetString call.
    /// </summary>
    public static Localization inst = new Localization();
    /// <summary>
    /// Public and reassignable; GetString reads whatever dictionary is stored here at the time of
    /// the call.
    /// </summary>
    public Dictionary<string, StrFormat> LocalizationDict;

    public Localization()
    {
        // Dictionary.Add throws ArgumentException on a repeated key, so every key added below must
        // be unique. Otherwise the static initialization fails and later uses of the class throw.
        Dictionary<string, StrFormat> dict = new Dictionary<string, StrFormat>();

        // EngBody is the text shown for every non-Russian system language; for many keys it holds
        // Chinese text rather than English.
        dict.Add("ShowAdDesc" , new StrFormat
        {
            EngBody = "暂时无法使用，请先解锁?",
            RuBody = "Открыть новый элемент после просмотра рекламы?",
        });
        dict.Add("do" , new StrFormat
        {
            EngBody = "Yes",
            RuBody = "Да",
        });
        dict.Add("ErrAds" , new StrFormat
        {
            EngBody = "Failed to load the video. Check internet connection",
            RuBody = "Ошибка при загрузке видео. Проверьте интернет соединение" ,
        });
        dict.Add("PrivPolice" , new StrFormat
        {
            EngBody = "Privacy Policy",
            RuBody = "Политика Конфеденциальности",
        });
        dict.Add("share" , new StrFormat
        {
            EngBody = "Share",
            RuBody = "Поделиться",
        });
        // Both bodies are identical, including the trailing space, so the name reads the same in
        // every language.
        dict.Add("appName" , new StrFormat
        {
            EngBody = "Real Drink Simulator ",
            RuBody = "Real Drink Simulator ",
        });
        dict.Add("shake" , new StrFormat
        {
            EngBody = "摇!!!",
            RuBody = "Потряси!!!",
        });
        dict.Add("play" , new StrFormat
        {
            EngBody = "开始",
            RuBody = "Начать",
        });
        dict.Add("mg" , new StrFormat
        {
            EngBody = "MORE GAMES",
            RuBody = "БОЛЬШЕ ИГР",
        });
        // Effect names are numbered from 1 here, while LanguageController indexes its table from 0
        // with empty slots, so the two numberings do not line up one to one.
        dict.Add("1_call_name" , new StrFormat
        {
            EngBody = "普通",
            RuBody = "нормальный",
        });
        dict.Add("2_call_name" , new StrFormat
        {
            EngBody = "洞穴",
            RuBody = "пещера",
        });
        dict.Add("3_call_name" , new StrFormat
        {
            EngBody = "醉酒",
            RuBody = "пьяный",
        });
        dict.Add("4_call_name" , new StrFormat
        {
            EngBody = "怪物",
            RuBody = "монстр",
        });
        dict.Add("5_call_name" , new StrFormat
        {
            EngBody = "松鼠",
            RuBody = "белка",
        });
        dict.Add("6_call_name" , new StrFormat
        {
            EngBody = "氦气",
            RuBody = "гелий",
        });
        dict.Add("7_call_name" , new StrFormat
        {
            EngBody = "机器人",
            RuBody = "робот",
        });
        dict.Add("8_call_name" , new StrFormat
        {
            EngBody = "合唱",
            RuBody = "хор",
        });
        dict.Add("9_call_name" , new StrFormat
        {
            EngBody = "逆转",
            RuBody = "назад",
        });
        dict.Add("10_call_name" , new StrFormat
        {
            EngBody = "婴儿",
            RuBody = "ребенок",
        });
        dict.Add("11_call_name" , new StrFormat
        {
            EngBody = "外星人",
            RuBody = "инопланетянин",
        });
        dict.Add("12_call_name" , new StrFormat
        {
            EngBody = "浴室",
            RuBody = "ванная",
        });
        dict.Add("13_call_name" , new StrFormat
        {
            EngBody = "蜜蜂",
            RuBody = "пчела",
        });
        dict.Add("14_call_name" , new StrFormat
        {
            EngBody = "收音机",
            RuBody = "радио",
        });
        dict.Add("15_call_name" , new StrFormat
        {
            EngBody = "在水下",
            RuBody = "под водой",
        });
        dict.Add("16_call_name" , new StrFormat
        {
            EngBody = "风扇",
            RuBody = "вентилятор",
        });
        dict.Add("17_call_name" , new StrFormat
        {
            EngBody = "区域",
            RuBody = "пространство",
        });
        dict.Add("18_call_name" , new StrFormat
        {
            EngBody = "僵尸",
            RuBody = "зомби",
        });
        dict.Add("19_call_name" , new StrFormat
        {
            EngBody = "鸭子",
            RuBody = "утка",
        });
        // Keys 20 to 31 have no counterpart in LanguageController's table.
        dict.Add("20_call_name" , new StrFormat
        {
            EngBody = "逐渐加速",
            RuBody = "постепенное ускорение",
        });
        dict.Add("21_call_name" , new StrFormat
        {
            EngBody = "逐渐去加速",
            RuBody = "постепенное замедление",
        });
        dict.Add("22_call_name" , new StrFormat
        {
            EngBody = "快波",
            RuBody = "Волны быстро",
        });
        dict.Add("23_call_name" , new StrFormat
        {
            EngBody = "慢波",
            RuBody = "Волны медленно",
        });
        dict.Add("24_call_name" , new StrFormat
        {
            EngBody = "零件更换",
            RuBody = "Замена части",
        });
        dict.Add("25_call_name" , new StrFormat
        {
            EngBody = "部分重复",
            RuBody = "Повтор части",
        });
        dict.Add("26_call_name" , new StrFormat
        {
            EngBody = "巨人",
            RuBody = "гигант",
        });
        dict.Add("27_call_name" , new StrFormat
        {
            EngBody = "演讲者",
            RuBody = "мегафон",
        });
        dict.Add("28_call_name" , new StrFormat
        {
            EngBody = "警方",
            RuBody = "полицейская рация",
        });
        dict.Add("29_call_name" , new StrFormat
        {
            EngBody = "宇航员",
            RuBody = "астронавт ",
        });
        dict.Add("30_call_name" , new StrFormat
        {
            EngBody = "旧记录",
            RuBody = "старая пластинка",
        });
        dict.Add("31_call_name" , new StrFormat
        {
            EngBody = "卡通",
            RuBody = "мультяшный",
        });
        dict.Add("tune" , new StrFormat
        {
            EngBody = "调子",
            RuBody = "настроить",
        });
        dict.Add("close_t" , new StrFormat
        {
            EngBody = "关闭",
            RuBody = "Закрыть",
        });
        dict.Add("short_track_record" , new StrFormat
        {
            EngBody = "无法确定语音.",
            RuBody = "Невозможно определить голос.",
        });
        dict.Add("rec_l" , new StrFormat
        {
            EngBody = "录音",
            RuBody = "ЗАПИСЬ",
        });
        dict.Add("oops" , new StrFormat
        {
            EngBody = "Oops..",
            RuBody = "Ой..",
        });
        dict.Add("ios_alert_title" , new StrFormat
        {
            EngBody = "Error",
            RuBody = "Ошибка",
        });
        LocalizationDict = dict;
    }

    /// <summary>
    /// Maps the device language to one of two values: Russian and Ukrainian both give Russian, and
    /// every other language, including Unknown, gives English.
    /// </summary>
    public stringFormatLang GetLanguage()
    {
        SystemLanguage systemLang = Application.systemLanguage;
        if (systemLang == SystemLanguage.Russian || systemLang == SystemLanguage.Ukrainian) return stringFormatLang.Russian;
        return stringFormatLang.English;
    }

    /// <summary>
    /// Example: GetString("do") returns "Да" on a Ukrainian device and "Yes" elsewhere, while
    /// GetString("missing") returns "parse error".
    /// </summary>
    public string GetString(string key)
    {
        string res = "parse error";
        // ContainsKey throws on a null key, so callers must pass a non-null key.
        if (LocalizationDict.ContainsKey(key))
        {

            // GetLanguage is queried on each call, so a language change during a session shows on
            // the next lookup; any result that is not English falls to RuBody.
            if (GetLanguage() == stringFormatLang.English) res = LocalizationDict[key].EngBody;
            else res = LocalizationDict[key].RuBody;
        }

        return res;
    }

    /// <summary>
    /// A plain pair of texts per key; a field left out of an entry stays null, and GetString would
    /// then return null.
    /// </summary>
    public class StrFormat
    {
        public string  EngBody;
        public string  RuBody;
    }
}
