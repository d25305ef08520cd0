/*
 * Shows a short story message for a few specific level numbers. Open_Mini_Info picks one of six
 * fixed Turkish texts by exact level number and runs it through MultiLanguage.Translate. Only when
 * that gives a non-empty string does it activate mini_Info and copy the string into every Text in
 * the array.
 */
using UnityEngine;
using UnityEngine.UI;

public class Mini_Info : MonoBehaviour
{
    public GameObject mini_Info;
    public Text[] text;

    void Start()
    {
    }

    /// <summary>
    /// Level 51 has its own text, separate from 50; any other level, such as 11, leaves str7 empty
    /// and returns without touching the UI.
    /// </summary>
    public void Open_Mini_Info(int levelNo)
    {
        string str1 = "Bozguna uğrattığımız haçlı ordusundan arta kalanlar, yurdumuzda sağlam taşlardan kaleler inşa etmeye başlamışlar. Bunun olmasına izin veremeyiz.";
        string str2 = "Bilginlerimiz adına çivili gülle dedikleri yeni bir gülle çeşidi icad etmişler. Söylediklerine göre bu yeni gülle yapılara oldukça zarar veriyormuş. Bir dene bakalım belki seversin.";
        string str3 = "Doğu Roma'lılar sur zanaatinde ileri bir millet. Yapılarındaki demir blokları yıkmaya toplarımızın gücü yetmiyor. Şimdilik... Demir bloklara karşı dikkatli ol asker! Bu blokları kırmak imkansız!";
        string str4 = "Rum yurdunun başkenti olan Konstantiniyeye yaklaşıyoruz asker! Ancak başkente saldırmadan önce alınacak daha nice kale ve şehir var. Kılıcımız keskin olsun!";
        string str5 = "Hünkarımız yeni fermanıyla düşman milletlerin vatandaşlarına zarar vermeyi yasaklamıştır. Önümüzdeki kalede köylüler görüyorum. Onlara zarar vermediğinden emin ol. Tabi (öhöm!) ufak tefek yaralanmalar göz ardı edilebilir... (Göz kırpar)";
        string str6 = "Bilginlerimiz Rum küffarından öğrendikleri grek ateşinden yeni bir gülle çeşidi icad etmişler. Bu yeni buluşun özellikle de tahta kaleleri fethetmekde oldukça işimize yarayacağını düşünüyorum.";
        string str7 = string.Empty;
        if (levelNo == 10) { str7 = MultiLanguage.Translate(str1, false); }
        if (levelNo == 20) { str7 = MultiLanguage.Translate(str2, false); }
        if (levelNo == 30) { str7 = MultiLanguage.Translate(str3, false); }
        if (levelNo == 40) { str7 = MultiLanguage.Translate(str4, false); }
        if (levelNo == 50) { str7 = MultiLanguage.Translate(str5, false); }
        if (levelNo == 51) { str7 = MultiLanguage.Translate(str6, false); }
        // A null or empty translation counts as no message, so the panel keeps whatever state it
        // had; nothing here deactivates it.
        if (str7 != null && (str7 != string.Empty))
        {
            mini_Info.SetActive(true);
            foreach (var item in text)
            {
                item.text = str7;
            }
        }
    }
}
