// The game's default levels, as the inspector of StaticField holds them: each is the level text that
// LevelMaker.EncodeScene writes (parts "Type#no#x#y#z#rx#ry#rz#sx#sy#sz|", then "?balls?camera size?
// ball types?name?background?music?decoration"), turned into a key by LevelMaker.Compress.
// Part numbers index the prefab lists of the Level Play scene: Wood 0-1, Stone 0-1, Iron 0,
// Soldier 0 and King 1 (both in the enemy list), Civil 0.
using System;

/// <summary>
/// Holds twenty level texts in order, with no state of its own: Keys is the only way they leave
/// this class, and MainMenuScene copies what it returns into StaticField.
/// </summary>
public static class DefaultLevels
{
    /// <summary>
    /// Reading the first entry by the format gives a Wood number 0 at x 48, y 0.5 and a Soldier
    /// number 0 at 48, 1.5, each with zero rotation and unit scale. Then come 5 balls, camera size
    /// 6, ball types 1, the name, and three 0s for background, music and decoration. A part number
    /// must exist in its LevelPlayScene list: "Wood#1" needs prefab_Wood[1], and "King#1" reads
    /// index 1 of the enemy list. Names repeat (the fourteenth entry reuses the first one's), so a
    /// name alone doesn't pick out a level.
    /// </summary>
    public static readonly string[] Texts =
    {
        "Wood#0#48#0.5#0#0#0#0#1#1#1|Soldier#0#48#1.5#0#0#0#0#1#1#1|?5?6?1?Istanbul Yolcusu Kalmasın?0?0?0",
        "Wood#0#47#0.5#0#0#0#0#1#1#1|Wood#0#49#0.5#0#0#0#0#1#1#1|Wood#1#48#1.5#0#0#0#0#1#1#1|Soldier#0#48#2.5#0#0#0#0#1#1#1|?5?6?2?Kaçak Haçlı Askeri?0?0?0",
        "Stone#0#47#0.5#0#0#0#0#1#1#1|Wood#1#48#1.5#0#0#0#0#1#1#1|Soldier#0#47#2.5#0#0#0#0#1#1#1|Soldier#0#49#2.5#0#0#0#0#1#1#1|?6?6?2?Köprübaşı?0?0?0",
        "Wood#0#50#0.5#0#0#0#0#1#1#1|Wood#0#50#1.5#0#0#0#0#1#1#1|Wood#0#50#2.5#0#0#0#0#1#1#1|Soldier#0#50#3.5#0#0#0#0#1#1#1|?5?6?2?Haçlı Gözlem Kulesi?0?0?0",
        "Wood#1#48#0.5#0#0#0#0#1#1#1|Stone#1#49#1.5#0#0#0#45#1#1#1|Civil#0#47#0.5#0#0#0#0#1#1#1|Soldier#0#49#0.5#0#0#0#0#1#1#1|?6?6?3?Terkedilmiş Ev?0?0?0",
        "Wood#0#46#0.5#0#0#0#0#1#1#1|Wood#0#52#0.5#0#0#0#0#1#1#1|Soldier#0#46#1.5#0#0#0#0#1#1#1|Soldier#0#52#1.5#0#0#0#0#1#1#1|?6?6?3?Yol Kesiciler?0?0?0",
        "Stone#0#48#0.5#0#0#0#0#1#1#1|Stone#0#50#0.5#0#0#0#0#1#1#1|Wood#1#49#1.5#0#0#0#0#1#1#1|Soldier#0#49#2.5#0#0#0#0#1#1#1|?6?7?3?Kale İnşaatı?0?0?0",
        "Wood#0#48#0.5#0#0#0#0#1#1#1|Wood#0#49#0.5#0#0#0#0#1#1#1|Wood#1#48.5#1.5#0#0#0#0#1#1#1|Civil#0#50#0.5#0#0#0#0#1#1#1|Soldier#0#48.5#2.5#0#0#0#0#1#1#1|?6?7?3?Darı Ambarı?0?0?0",
        "Stone#1#47#0.5#0#0#0#0#1#1#1|Stone#1#51#0.5#0#0#0#0#1#1#1|Wood#1#49#1.5#0#0#0#0#1#1#1|Soldier#0#49#2.5#0#0#0#0#1#1#1|Soldier#0#47#1.5#0#0#0#0#1#1#1|?7?7?3?Yağmalanmış Konak?0?0?0",
        "Stone#0#46#0.5#0#0#0#0#1#1#1|Stone#0#47#0.5#0#0#0#0#1#1#1|Stone#0#48#0.5#0#0#0#0#1#1#1|Soldier#0#47#1.5#0#0#0#0#1#1#1|King#1#48#1.5#0#0#0#0#1#1#1|?7?7?3?Kasaba Surları?0?0?0",
        "Stone#0#50#0.5#0#0#0#0#1#1#1|Stone#0#50#1.5#0#0#0#0#1#1#1|Stone#1#50#2.5#0#0#0#0#1#1#1|Soldier#0#50#3.5#0#0#0#0#1#1#1|?7?7?3?Taş Kule?0?0?0",
        "Stone#1#47#0.5#0#0#0#30#1#1#1|Wood#0#49#0.5#0#0#0#0#1#1#1|Soldier#0#49#1.5#0#0#0#0#1#1#1|Civil#0#51#0.5#0#0#0#0#1#1#1|?7?7?3?Harabe?0?0?0",
        "Wood#0#48#0.5#0#0#0#0#1#1#1|Wood#0#50#0.5#0#0#0#0#1#1#1|Wood#1#49#1.5#0#0#0#0#1#1#1|Stone#1#49#2.5#0#0#0#0#1#1#1|Soldier#0#49#3.5#0#0#0#0#1#1#1|?7?7?3?Dağ Evi?0?0?0",
        "Iron#0#49#0.5#0#0#0#0#1#1#1|Wood#1#49#1.5#0#0#0#0#1#1#1|Soldier#0#49#2.5#0#0#0#0#1#1#1|?7?7?4?Istanbul Yolcusu Kalmasın?0?0?0",
        "Iron#0#47#0.5#0#0#0#0#1#1#1|Stone#0#49#0.5#0#0#0#0#1#1#1|Soldier#0#47#1.5#0#0#0#0#1#1#1|Soldier#0#49#1.5#0#0#0#0#1#1#1|?7?7?4?Kaçak Haçlı Askeri?0?0?0",
        "Wood#0#46#0.5#0#0#0#0#1#1#1|Wood#0#47#0.5#0#0#0#0#1#1#1|Wood#0#48#0.5#0#0#0#0#1#1#1|Civil#0#50#0.5#0#0#0#0#1#1#1|Soldier#0#47#1.5#0#0#0#0#1#1#1|?7?7?4?Köprübaşı?0?0?0",
        "Stone#0#48#0.5#0#0#0#0#1#1#1|Iron#0#48#1.5#0#0#0#0#1#1#1|King#1#48#2.5#0#0#0#0#1#1#1|Soldier#0#50#0.5#0#0#0#0#1#1#1|?8?7?5?Haçlı Gözlem Kulesi?0?0?0",
        "Wood#1#47#0.5#0#0#0#0#1#1#1|Wood#1#51#0.5#0#0#0#0#1#1#1|Stone#0#49#1.5#0#0#0#0#1#1#1|Soldier#0#49#2.5#0#0#0#0#1#1#1|?8?7?5?Terkedilmiş Ev?0?0?0",
        "Iron#0#47#0.5#0#0#0#0#1#1#1|Iron#0#51#0.5#0#0#0#0#1#1#1|Stone#1#49#1.5#0#0#0#0#1#1#1|Soldier#0#49#2.5#0#0#0#0#1#1#1|Civil#0#53#0.5#0#0#0#0#1#1#1|?8?8?6?Yol Kesiciler?0?0?0",
        "Stone#0#46#0.5#0#0#0#0#1#1#1|Stone#0#52#0.5#0#0#0#0#1#1#1|Iron#0#49#0.5#0#0#0#0#1#1#1|Soldier#0#46#1.5#0#0#0#0#1#1#1|King#1#52#1.5#0#0#0#0#1#1#1|?9?8?10?Kale İnşaatı?0?0?0",
    };

    /// <summary>
    /// Array.ConvertAll keeps length and order, so key i is always Compress(Texts[i]). Compress
    /// runs on every call and a new array is returned each time, so a caller may overwrite it
    /// freely.
    /// </summary>
    public static string[] Keys() => Array.ConvertAll(Texts, LevelMaker.Compress);
}
