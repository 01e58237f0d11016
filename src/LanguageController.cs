/*
 * Chooses a language index from the system language and fills a static table of voice-effect names
 * in Awake. langNum becomes 0 when SFun.systemLangShort() returns "ru" and 1 otherwise. Each textS
 * entry is a two-element array read by that index, and shareS holds two share messages in the same
 * order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;

public class LanguageController : MonoBehaviour {

    public static int langNum = 1;//langNum = 0 == Russian, langNum = 1 == English
    /// <summary>
    /// Entries are positional: the list index is the number in the trailing comments. Empty strings
    /// hold slots with no name, such as 6, 10 and 18, so the numbering is kept.
    /// </summary>
    public static List<string[]> textS = new List<string[]>();
    public static string[] shareS = { "Изменяй свой голос в приложении Менять Голос Шутка" ,
                                        "Change your voice in app Change Voice Joke" };

    void Awake()
    {
        /////Делаем выбор языка и устанавливаем текст

        if (SFun.systemLangShort().Equals("ru"))
        {
            langNum = 0;
        }
        else
        {
            langNum = 1;
        }

        //////////Язык в текстах
        textS.Add(new[] { "Нормальный", "普通" });//0
        textS.Add(new[] { "Пещера", "洞穴" });//1
        textS.Add(new[] { "Пьяный", "醉酒" });//2
        textS.Add(new[] { "Монстр", "怪物" });//3
        textS.Add(new[] { "Белка", "松鼠" });//4
        textS.Add(new[] { "Гелий", "氦气" });//5
        textS.Add(new[] { string.Empty, string.Empty });//6
        textS.Add(new[] { "Робот", "机器人" });//7
        textS.Add(new[] { "Хор", "合唱" });//8
        textS.Add(new[] { "Назад", "逆转" });//9
        textS.Add(new[] { string.Empty, string.Empty });//10
        textS.Add(new[] { "Ребенок", "婴儿" });//11
        textS.Add(new[] { "Инопланетянин", "外星人" });//12
        textS.Add(new[] { "Ванная", "浴室" });//13
        textS.Add(new[] { "Пчела", "蜜蜂" });//14
        textS.Add(new[] { "Радио", "收音机" });//15
        textS.Add(new[] { "Под водой", "在水下" });//16
        textS.Add(new[] { "Вентилятор", "风扇" });//17
        textS.Add(new[] { string.Empty, string.Empty });//18
        textS.Add(new[] { "Пространство", "区域" });//19
        textS.Add(new[] { string.Empty, string.Empty });//20
        textS.Add(new[] { string.Empty, string.Empty });//21
        textS.Add(new[] { "Зомби","僵尸" });//22
        textS.Add(new[] { "Утка","鸭子" });//23
    }

    void Start ()
    {
    }
}
