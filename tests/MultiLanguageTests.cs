/*
 * Checks that MultiLanguage.Translate follows the Options_Language pref: Turkish texts come back
 * as given, English ones are mapped, and unknown texts pass through unchanged.
 */
using UnityEngine;
using Xunit;

public class MultiLanguageTests : GameTest
{
    [Fact]
    public void E1_Translate_gives_static_and_other_texts_in_the_chosen_language()
    {
        PlayerPrefs.SetString("Options_Language", "Turkish");
        Assert.Equal("DÜKKAN", MultiLanguage.Translate("DÜKKAN", true));
        Assert.Equal("SEÇ!", MultiLanguage.Translate("SEÇ!"));

        PlayerPrefs.SetString("Options_Language", "English");
        // The second argument marks a static text; DÜKKAN maps to SHOP only when English is
        // chosen.
        Assert.Equal("SHOP", MultiLanguage.Translate("DÜKKAN", true));
        Assert.Equal("SELECT", MultiLanguage.Translate("SEÇ!"));
        Assert.Equal("not a game text", MultiLanguage.Translate("not a game text"));
    }
}
