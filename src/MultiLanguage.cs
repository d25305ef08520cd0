/*
 * Keeps UI labels and per-language panels in step with the language name stored under the
 * PlayerPrefs key "Options_Language". On Start, the component records the text each assigned Text
 * shows in the scene. It then rewrites each label with the result of the static Translate lookup
 * and leaves active only the panel child whose position matches the language. Translate is a plain
 * string-to-string lookup: it maps "English" to column 1 and anything else to column 0, then
 * checks the input against one of two hard-coded tables, chosen by its isStaticText flag. Input
 * with no exact match comes back unchanged, so the Turkish strings serve as the lookup keys
 * throughout.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Both public instance methods read the stored language each time they run. Calling them again
/// after the preference changes re-applies the language to the same Text and panel objects without
/// reloading the scene, because the texts are always translated from the originals captured in
/// Start.
/// </summary>
public class MultiLanguage : MonoBehaviour {
	
	//yazılar
	public Text[] static_Texts;
	/// <summary>
	/// This array runs parallel to static_Texts: slot i holds the text captured from
	/// static_Texts[i] in Start. It must be at least as long as static_Texts because it is indexed
	/// with the same i. Keeping the untranslated keys here means a later call never feeds an
	/// already translated label back into Translate, where it would no longer match.
	/// </summary>
	public string[] static_Texts_First_Values;

	//png çevirisi
	public RawImageTranslatePanel[] translate_Panel;

	//tüm her şeyi çevirmek için

	public static bool translateAll;
	// Use this for initialization
	void Start () {
		
		//ilk başta dil zaten belli olduğu için diğer sayfalara gitmemiz yeterli!

		//yazıların ilk değerlerini aldığımız fonksiyon
		for (int i = 0; i < static_Texts.Length; i++) {

			// Capture runs before any translation, so the stored value is the text authored in the
			// scene rather than a translated one. A null label leaves its slot untouched.
			if (static_Texts [i] != null) {
				static_Texts_First_Values [i] = static_Texts [i].text;

			}

		}

		//baktığım sayfanın yazılarını çeviriyorum
		Translate_Static_Texts ();
		// Texts are handled first, then panels. The two steps share no state; each reads the
		// language preference on its own.
		Translate_Static_RawImages ();
	}
	
	// Update is called once per frame
	void Update () {

	}		





	//Texts
	public void Translate_Static_Texts (){

		//yazıları ilk değerlerine çeviriyoruz

		for (int i = 0; i < static_Texts.Length; i++) {

			// This restores the captured original. The loop below writes the same labels again, so
			// what a label finally shows is decided there; a label whose key has no match ends up
			// showing its original.
			if (static_Texts [i] != null) {
				static_Texts [i].text = static_Texts_First_Values [i];

			}

		}



		//ilk değerlerini aldığımız yazıları tekrar çeviriyoruz

		for (int i = 0; i < static_Texts.Length; i++) {

			// Passing true makes Translate search the scene-label table. Example: a captured
			// "MÜZİK" with "English" stored becomes "MUSIC"; with "Turkish" or any other stored
			// value, the label shows "MÜZİK" again.
			if (static_Texts [i] != null) {
				static_Texts [i].text = Translate (static_Texts_First_Values [i], true);

			}

		}





	}

	//Raw Images

	public void Translate_Static_RawImages (){

		// Column index: it ends as 1 only when the stored language is exactly "English". Any other
		// value, including a missing key, keeps column 0.
		int trueIndex = 0;
		if (PlayerPrefs.GetString ("Options_Language") == "Turkish") {

			trueIndex = 0;

		}
		// These are independent ifs, but the stored value can equal only one of the two names, so
		// at most one of them changes the index.
		if (PlayerPrefs.GetString ("Options_Language") == "English") {

			trueIndex = 1;

		}

		// There are no null checks here, so every element of translate_Panel and its
		// translated_Panels array must be assigned, or the loop throws a NullReferenceException.
		for (int i = 0; i < translate_Panel.Length; i++) {

			// The loop walks every child of one set, so one child, the one at the column index,
			// ends active when the set is long enough. With English selected and a one-element
			// set, the only child is switched off and nothing stays visible.
			for (int t= 0; t < translate_Panel[i].translated_Panels.Length; t++) {


				//seçili dilin paneli açık gerisi kapalı olsun
				if (t == trueIndex) { // 0 => Türkçe

					// Example: with "English" stored, a three-element set ends inactive, active,
					// inactive; with "Turkish" stored, it ends active, inactive, inactive.
					translate_Panel [i].translated_Panels [t].SetActive (true);

				} else {

					translate_Panel [i].translated_Panels [t].SetActive (false);


				}


			}

		}

	}




	//Çeviri fonksiyonlarının toplandığı fonksiyon
	public static string Translate(string w, bool isStaticText = false){

		// This is the same column choice as in the panel method, read again on every call. A
		// change to the stored language therefore applies from the next call on, with no cached
		// state. Only columns 0 and 1 can be chosen, so every nine-entry row below is indexed in
		// range. The method touches no instance fields, so it works without a MultiLanguage
		// object.
		int trueIndex = 0;
		// This is the default result. Input that matches no key is returned as given, and so is
		// null, because string == with null is false for every literal below.
		string trueValue = w;

		if (PlayerPrefs.GetString ("Options_Language") == "Turkish") {

			trueIndex = 0;

		}
		if (PlayerPrefs.GetString ("Options_Language") == "English") {

			trueIndex = 1;

		}


		//for static texts...
		if (isStaticText == true) {




			// The tests are separate ifs, not else-ifs, so every key in the chosen table is
			// compared on every call. Each test compares w, never trueValue, so a translated
			// result can't be picked up and translated again by a later block. Example: "DÜKKAN"
			// with "English" gives "SHOP".
			if (w == "DÜKKAN") {

				string[] Translate_Values;
				// A fresh nine-element row is built only when its key matches; non-matching blocks
				// allocate nothing. Column 0 repeats the key, so with column 0 selected the input
				// comes back unchanged.
				Translate_Values = new string[9]{"DÜKKAN","SHOP","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}



			// Keys must match exactly: string == compares ordinally and is case-sensitive. A label
			// typed with different case or an extra space is returned untranslated.
			if (w == "BEŞ KÖŞELİ SANCAK") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"BEŞ KÖŞELİ SANCAK","RED FLAG","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "CCC KIZIL SANCAK") {

				string[] Translate_Values;
				// Results are returned exactly as written, casing included: this row gives "cCc
				// FLAG" under English even though the key is all upper case.
				Translate_Values = new string[9]{"CCC KIZIL SANCAK","cCc FLAG","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "CCC YEŞİL SANCAK") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"CCC YEŞİL SANCAK","cCc FLAG GREEN","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "SEKİZ KÖŞE SANCAK") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"SEKİZ KÖŞE SANCAK","OLD SCHOOL RED FLAG","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			// This key uses the dotless capital I. Under ordinal comparison, a label typed with
			// the dotted İ is a different string and would not match.
			if (w == "IYI SANCAK") {

				string[] Translate_Values;
				// Only columns 0 and 1 are read, whatever the later entries of a row hold.
				Translate_Values = new string[9]{"IYI SANCAK","IYI FLAG","IYI FLAG","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TOPÇU SANCAĞI") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TOPÇU SANCAĞI","CANNONEER MANIPLE","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "HİLAL SANCAK") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"HİLAL SANCAK","CRESCENT RED","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "3 HİLAL SANCAK") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"3 HİLAL SANCAK","THREE CRESCENT ELLIPSE","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "3 HİLAL DAİRE SANCAK") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"3 HİLAL DAİRE SANCAK","THREE CRESCENT CIRCLE","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			// Trailing punctuation is part of the key: the label must read "Başarım:" with the
			// colon for "Score:" to be returned. Casing also varies between keys in this table, so
			// each label must copy its key character for character.
			if (w == "Başarım:") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"Başarım:","Score:","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			// Example: "EN YÜKSEK:" with "English" stored gives "BEST:", which keeps the colon of
			// the key.
			if (w == "EN YÜKSEK:") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"EN YÜKSEK:","BEST:","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TOP BİTTİĞİ İÇİN KUŞATMAYA DEVAM EDİLEMİYOR...") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TOP BİTTİĞİ İÇİN KUŞATMAYA DEVAM EDİLEMİYOR...","EN","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			// This key contains a run of spaces between two words. The scene label must hold
			// exactly the same spacing, or it stays as authored.
			if (w == "KÖYLÜLERE ZARAR VERMEMEYE      ÇALIŞ") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"KÖYLÜLERE ZARAR VERMEMEYE      ÇALIŞ","TRY NOT TO HARM PEASANTS","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "KAYDEDİLMEMİŞ OLAN VERİLER KAYBEDİLECEK !") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"KAYDEDİLMEMİŞ OLAN VERİLER KAYBEDİLECEK !","UNSAVED DATA WILL BE LOST !","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}



			// The space before the exclamation mark is part of this key and of its English result.
			if (w == "VERİLER KAYDEDİLDİ !") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"VERİLER KAYDEDİLDİ !","ALL DATAS ARE SAVED !","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}



			if (w == "SES") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"SES","SOUND","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}



			if (w == "MÜZİK") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"MÜZİK","MUSIC","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			// Unit names and block names follow. Each is a short upper-case Turkish label mapped
			// to the English label in column 1.
			if (w == "HAÇLI") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"HAÇLI","CRUSADER","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "ŞÖVALYE") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"ŞÖVALYE","KNIGHT","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "KABİLECİ") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"KABİLECİ","TRIBER","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "KÖYLÜ ADAM") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"KÖYLÜ ADAM","PEASANT MAN","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "KÖYLÜ KADIN") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"KÖYLÜ KADIN","PEASANT WOMAN","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TAHTA KUTU") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TAHTA KUTU","WOOD BOX","SP","RU","FR","DE","IT","CH","AR"};
				// Example: a label reading "TAHTA KUTU" becomes "WOOD BOX" under English. If it
				// read "Tahta Kutu", no block would match and it would stay as typed.
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TAHTA ÇİT") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TAHTA ÇİT","WOOD FENCE","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TAHTA PALET") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TAHTA PALET","WOOD PALLET","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TAHTA KİRİŞ") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TAHTA KİRİŞ","WOOD BEAM","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TAHTA DİREK") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TAHTA DİREK","WOOD POLE","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "FIÇI") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"FIÇI","BARREL","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "ODUN") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"ODUN","FIREWOOD","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TAHTA ÇATI") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TAHTA ÇATI","WOOD ROOF","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TAHTA BASAMAK") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TAHTA BASAMAK","WOOD STAIR","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TAHTA MERDİVEN") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TAHTA MERDİVEN","WOOD LADDER","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TAHTA KAPI") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TAHTA KAPI","WOOD DOOR","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TAHTA PENCERE") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TAHTA PENCERE","WOOD WINDOW","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TAHTA DUVAR") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TAHTA DUVAR","WOOD WALL","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "KAYA") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"KAYA","ROCK","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "YUVARLAK TAŞ") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"YUVARLAK TAŞ","ROUND ROCK","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TAŞ PENCERE") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TAŞ PENCERE","STONE WINDOW","SP","RU","FR","DE","IT","CH","AR"};
				// Keys that share words, such as the stone set here, are distinct strings. Each
				// needs its own block, and partial matches never occur.
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TAŞ SÜTUN") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TAŞ SÜTUN","STONE PILLAR","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TAŞ ZEMİN") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TAŞ ZEMİN","STONE GROUND","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TAŞ KEMER SOL") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TAŞ KEMER SOL","STONE ARCH LEFT","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TAŞ KEMER SAĞ") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TAŞ KEMER SAĞ","STONE ARCH RIGHT","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TAŞ DİREK") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TAŞ DİREK","STONE POLE","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TAŞ TUĞLA") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TAŞ TUĞLA","STONE BRICK","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TAŞ DUVAR") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TAŞ DUVAR","STONE WALL","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "TAŞ ÇATI") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"TAŞ ÇATI","STONE ROOF","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "DEMİR BLOK") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"DEMİR BLOK","IRON BLOCK","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "DEMİR KİRİŞ") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"DEMİR KİRİŞ","IRON BEAM","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "DEMİR ÇUBUK") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"DEMİR ÇUBUK","IRON STICK","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			// This key was already tested above with the same row. Both blocks match and assign,
			// but the later assignment is the one returned and both give "IRON BEAM", so the
			// result is the same as with one block.
			if (w == "DEMİR KİRİŞ") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"DEMİR KİRİŞ","IRON BEAM","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "DEMİR SÜTUN") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"DEMİR SÜTUN","IRON PILLAR","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "DEMİR ÇATI") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"DEMİR ÇATI","IRON ROOF","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "DEMİR MERDİVEN") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"DEMİR MERDİVEN","IRON LADDER","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "DEMİR TOP") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"DEMİR TOP","IRON BALL","SP","RU","FR","DE","IT","CH","AR"};
				// Example: "DEMİR TOP" with "English" stored gives "IRON BALL". The dotted capital
				// İ in the key must be present in the label.
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "DEMİR KEMER SOL") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"DEMİR KEMER SOL","IRON ARCH LEFT","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "DEMİR KEMER SAĞ") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"DEMİR KEMER SAĞ","IRON ARCH RIGHT","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "YAKINLIK") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"YAKINLIK","ZOOM","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "GÜLLE SAYISI") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"GÜLLE SAYISI","CANNON BALL COUNT","SP","RU","FR","DE","IT","CH","AR"};
				// Example: "GÜLLE SAYISI" with "English" stored gives "CANNON BALL COUNT"; under
				// Turkish the key itself comes back.
				trueValue = Translate_Values [trueIndex];

			}


			// This is the last key of the scene-label table. A string listed only in this table is
			// not found when Translate is called with the default false, and is returned
			// unchanged.
			if (w == "GÜLLELER") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"GÜLLELER","CANNON BALLS","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}








		} else {


			//yazılar ; 








			if (w == "SEÇ!") {

				// This table is used when isStaticText is false, which is the default. Strings
				// listed only here, such as "SEÇİLDİ", are never translated on the Start path,
				// because that path always passes true.
				string[] Translate_Values;
				Translate_Values = new string[9]{"SEÇ!","SELECT","SP","RU","FR","DE","IT","CH","AR"};
				trueValue = Translate_Values [trueIndex];

			}






			if (w == "SEÇİLDİ") {

				string[] Translate_Values;
				Translate_Values = new string[9]{"SEÇİLDİ","SELECTED","SP","RU","FR","DE","IT","CH","AR"};
				// Example: Translate("SEÇİLDİ") with "English" stored gives "SELECTED";
				// Translate("SEÇİLDİ", true) gives "SEÇİLDİ" back.
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "Osmanlı Topçularına hoşgeldin!") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					"Osmanlı Topçularına hoşgeldin!",
					"Wellcome to Ottoman Cannoneers",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// Long messages use the same nine-entry layout spread over several lines. The key
				// must match the whole sentence, punctuation included.
				trueValue = Translate_Values [trueIndex];

			}




			if (w == "Saldırmadan önce dürbünü kullanarak düşman kalesine göz atmayı unutma!") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					"Saldırmadan önce dürbünü kullanarak düşman kalesine göz atmayı unutma!",
					"You may have a look at enemy's castle with binocular!",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// Example: this whole sentence passed with "English" stored returns the English
				// sentence in column 1. A caller that trims or reflows the Turkish text gets the
				// Turkish text back unchanged.
				trueValue = Translate_Values [trueIndex];

			}




			if (w == "Topun açısını ayarlamak için parmağını ekranda sürükleyebilirsin!") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					"Topun açısını ayarlamak için parmağını ekranda sürükleyebilirsin!",
					"For rotating cannon you may drag your finger on the screen.",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}



			// This key ends with a space after the exclamation mark, so callers must pass the
			// sentence with that trailing space for it to match.
			if (w == "Atış öncesinde farklı güllelerden istediğini seçebilirin! ") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					"Atış öncesinde farklı güllelerden istediğini seçebilirin! ",
					"You can choose several cannon ball types from this menu.",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// The English result here carries no trailing space, so under English the returned
				// string is not the same length as the key.
				trueValue = Translate_Values [trueIndex];

			}




			if (w == "Unutma! Her güllenin bina parçaları ve kale blokları üstünde farklı özellikleri var!") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					"Unutma! Her güllenin bina parçaları ve kale blokları üstünde farklı özellikleri var!",
					"Don't forget! Every cannon ball has different effects on building parts and enemies.",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}




			if (w == "Kuşatma boyunca kalan güllelerini topun arkasında ki gülleleri sayarak öğrenebilirsin.") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					"Kuşatma boyunca kalan güllelerini topun arkasında ki gülleleri sayarak öğrenebilirsin.",
					"You can see how many cannon balls you got during the siege by counting cannon balls behind the cannon!",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}




			if (w == "Her şey hazır olduğunda ateş emrini ver ve düşmanı bozguna uğrat!") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					"Her şey hazır olduğunda ateş emrini ver ve düşmanı bozguna uğrat!",
					"When everything is ready, give fire order and defeat your enemy!",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// Matching one sentence does not stop the search: the remaining tests still run,
				// and each simply fails against the same w.
				trueValue = Translate_Values [trueIndex];

			}



			if (w == "Merhaba!  Buradan eğlenceli kuşatmalar hazırlayabilir ve hazırladığın kuşatmaları diğer insanlarla paylaşabilirsin!") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					"Merhaba!  Buradan eğlenceli kuşatmalar hazırlayabilir ve hazırladığın kuşatmaları diğer insanlarla paylaşabilirsin!",
					"Hi there! In this section, you can create and share sieges with the world!",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// The key contains two spaces after "Merhaba!"; a caller passing a single space
				// gets no translation.
				trueValue = Translate_Values [trueIndex];

			}





			if (w == "Menüden kale blokları ve düşmanları seç ve yerleştir! Kale bloklarını istersen döndürüp yerleştirebilirsin...") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					"Menüden kale blokları ve düşmanları seç ve yerleştir! Kale bloklarını istersen döndürüp yerleştirebilirsin...",
					"Select castle blocks and enemies from  menu and place them! You can rotate castle blocks , but not humans.",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}






			// The number in this message is only text; nothing in this method reads or enforces
			// it.
			if (w == "En fazla 30 kale bloğu yerleştirebilirsin. Hazırladığın kuşatmalara en az bir asker eklemeyi unutma olur mu?") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					"En fazla 30 kale bloğu yerleştirebilirsin. Hazırladığın kuşatmalara en az bir asker eklemeyi unutma olur mu?",
					"You can place max 30 block for one castle. Don't forget to add atleast one soldier too OK?",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}






			if (w == "Ayar menüsünden kamera yakınlığını , oyuncuların başlangıç top sayılarını ve kullanabilecekleri top çeşitlerini belirleyebilirsin...") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					"Ayar menüsünden kamera yakınlığını , oyuncuların başlangıç top sayılarını ve kullanabilecekleri top çeşitlerini belirleyebilirsin...",
					" In options menu, you can set camera zoom, cannon ball types and ammo count to give players.",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// The English result begins with a space, and it is returned with that leading
				// space under English.
				trueValue = Translate_Values [trueIndex];

			}





			if (w == "Son olarak hazırladığın kaleyi paylaşabilmen için en az bir kere o bölümü geçmen gerekiyor ki geçilebildiğini bilelim öyle değil mi?") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					"Son olarak hazırladığın kaleyi paylaşabilmen için en az bir kere o bölümü geçmen gerekiyor ki geçilebildiğini bilelim öyle değil mi?",
					"Lastly, if you want to share your castle with the world, you should atleast conquer the castle you made once. So we can be sure that this castle is conquerable. ",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}





			if (w == "Her şey tamamlandığında , oyna butonuna basıp hazırladığın kaleyi fethet! Böylelikle kaleyi hem arkadaşlarınla hem de bütün dünyayla paylaşabilirsin...") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					"Her şey tamamlandığında , oyna butonuna basıp hazırladığın kaleyi fethet! Böylelikle kaleyi hem arkadaşlarınla hem de bütün dünyayla paylaşabilirsin...",
					"When you prapare your siege , hit the play button and conquer your own castle. So you can share your castle with your friends and all the world! ",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// Example: with "Turkish" stored, this paragraph is returned exactly as passed in,
				// because column 0 holds the same literal as the key.
				trueValue = Translate_Values [trueIndex];

			}




			if (w == "Haydi sana kolay gelsin!") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					"Haydi sana kolay gelsin!",
					"Good Luck to you!",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}





			// From here on, rows start with w itself instead of a repeated literal. Inside the
			// block w equals the key, so column 0 still returns the input unchanged.
			if (w == "Asker Ekle !") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Add Soldier !",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// Example: "Asker Ekle !" with "English" stored gives "Add Soldier !"; under any
				// other stored value it gives w back.
				trueValue = Translate_Values [trueIndex];

			}





			if (w == "En fazla 30 parça ekleyebilirsin !") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"You can add max 30 material.",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// The space before "!" in the key is significant: "En fazla 30 parça
				// ekleyebilirsin!" without it matches nothing and is returned as given.
				trueValue = Translate_Values [trueIndex];

			}






			if (w == "Bir hata oluştu. İnternet?") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"An error occurred. Internet?",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// Example: with "English" stored, "Bir hata oluştu. İnternet?" becomes "An error
				// occurred. Internet?". The dotted İ in the key must be present in the caller's
				// string.
				trueValue = Translate_Values [trueIndex];

			}


			// Story messages are keyed by the whole paragraph. Any change to the Turkish wording
			// on the caller's side needs the same change here, or the paragraph is shown
			// untranslated.
			if (w == "Bozguna uğrattığımız haçlı ordusundan arta kalanlar, yurdumuzda sağlam taşlardan kaleler inşa etmeye başlamışlar. Bunun olmasına izin veremeyiz.") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Some deserters from defeated Crusade Army are starting to build castles in our lands. We can't make that happened!",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}



			if (w == "Bilginlerimiz adına çivili gülle dedikleri yeni bir gülle çeşidi icad etmişler. Söylediklerine göre bu yeni gülle yapılara oldukça zarar veriyormuş. Bir dene bakalım belki seversin.") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Our scholars have invented new kind of cannonball. Spiked Ball, they say. It's very effective on breaking wall blocks. Give it a chance. I think you'll like it.",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// Only the matching block allocates its row, so long paragraphs cost one
				// comparison each on calls where they do not match.
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "Doğu Roma'lılar sur zanaatinde ileri bir millet. Yapılarındaki demir blokları yıkmaya toplarımızın gücü yetmiyor. Şimdilik... Demir bloklara karşı dikkatli ol asker! Bu blokları kırmak imkansız!") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Eastern Romans are very good with that building strong walls thing. Our cannons are not enough powerfull to crush their iron wall blocks. For now... Be careful of these iron blocks soldier! They are unbreakable!",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// The key contains an apostrophe and ellipses. These are ordinary characters in
				// the ordinal comparison and must appear exactly as written.
				trueValue = Translate_Values [trueIndex];

			}







			if (w == "Rum yurdunun başkenti olan Konstantiniyeye yaklaşıyoruz asker! Ancak başkente saldırmadan önce alınacak daha nice kale ve şehir var. Kılıcımız keskin olsun!") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"We are closing Konstantiniye soldier! But we need to capture many cities and castles, before attack on capital city. May your swords stay sharp!",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}



			// Parentheses and an exclamation inside the key are compared like any other character;
			// the sentence must arrive in full, including the closing parenthesis.
			if (w == "Hünkarımız yeni fermanıyla düşman milletlerin vatandaşlarına zarar vermeyi yasaklamıştır. Önümüzdeki kalede köylüler görüyorum. Onlara zarar vermediğinden emin ol. Tabi (öhöm!) ufak tefek yaralanmalar göz ardı edilebilir... (Göz kırpar)") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Our great Sultan is forbiding us to harm peasants with his new 'Ferman' now.  I see some peasants stay in that castle. Be sure not to harm civillians... But ofcourse you know... Some minor scratches can be forgivible afterall. (He's Blinked one eye!).",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}







			if (w == "Bilginlerimiz Rum küffarından öğrendikleri grek ateşinden yeni bir gülle çeşidi icad etmişler. Bu yeni buluşun özellikle de tahta kaleleri fethetmekde oldukça işimize yarayacağını düşünüyorum.") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Our scholars invented a new burning cannonball with the knowledge of they learned from Roman's. Greek Fire! This new inventation will be very very helpfull for us to conquer wooden constructed castles and cities... ,  ",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// The English result ends with ",  " (a comma and two spaces), and it is returned
				// with those characters.
				trueValue = Translate_Values [trueIndex];

			}







			if (w == "Kuşatmadan kazandığın altınları dükkanda harcayabilirsin.") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"You can spend your golds in market!",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// Example: with "English" stored, this tip returns "You can spend your golds in
				// market!".
				trueValue = Translate_Values [trueIndex];

			}







			if (w == "Kuşatmada masum köyülere zarar vermek kesin başarısızlıkla sonuçlanır!") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Harming peasants during siege is forbidden by our Sultan!",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// Tips from here on are short single sentences but follow the same rule: an exact
				// match of the full Turkish sentence, or no translation.
				trueValue = Translate_Values [trueIndex];

			}





			if (w == "Farklı bloklar için farklı gülle çeşitlerini deneyebilirsin.") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"You can use different cannonballs for different block types.",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}




			if (w == "Tahta gülle, bloklara ve insanlara zarar vermez. Ancak iter!") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Wood Cannon Ball will not give any damage to blocks or humans. But it pushes!",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// Example: "Tahta gülle, bloklara ve insanlara zarar vermez. Ancak iter!" under
				// English returns the Wood Cannon Ball sentence.
				trueValue = Translate_Values [trueIndex];

			}



			if (w == "Kuşatmadan sonra reklam izlemek kazandığın altınları 2 ye katlar.") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Watching ads after siege will double your golds.",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// The digit in the key is part of the text; a caller writing the number as a word
				// would not match.
				trueValue = Translate_Values [trueIndex];

			}



			if (w == "Topun bittiğinde reklam izleyerek 1 ekstra top alabilirsin.") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"When you are out of ammo, you can watch ad to recieve extra one.",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// Under Turkish, or any other stored value but "English", this block returns the
				// same Turkish sentence it was given.
				trueValue = Translate_Values [trueIndex];

			}



			if (w == "Taş blokları kırmak tahta bloklara oranla daha zordur.") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Stone blocks are more durable than wood blocks.",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}





			if (w == "Demir bloklar fiziksel güçle kırılamaz!") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Iron blocks can't be destroyed by physical force.",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}



			if (w == "Kırmak istemediğin blokları tahta gülleyle itebilirsin.") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"You can push blocks with Wood Ball that you actually don't want to destroy.",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// Example: with "English" stored, this key returns the sentence about pushing
				// blocks with the Wood Ball.
				trueValue = Translate_Values [trueIndex];

			}




			if (w == "Blokların türlerine göre farklı yoğunlukları vardır. En yoğunu demir, en az yoğunu ise tahtadır.") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Every block type got different density. Iron is the most dense one, wood is least. ",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// The English result ends with a space, and it is returned with that trailing
				// space.
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "Ağırlığı fazla olan bloklar, çarptığı diğer bloklara ve insanlara daha çok hasar verir.") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Heavier blocks causes more damage to blocks and humans.",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}




			if (w == "Topun arkasında duran gülleleri sayarak, kaç güllenin kaldığını öğrenebilirsin!") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"You can see your remaining ammo by counting cannonballs behind the cannon.",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// This sentence and the one keyed near the top of this table differ in wording.
				// They are separate keys, and each matches only its own exact text.
				trueValue = Translate_Values [trueIndex];

			}








			// Level titles follow. They are matched the same way as the messages above.
			if (w == "Istanbul Yolcusu Kalmasın") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Road to the Istanbul",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}



			if (w == "Kaçak Haçlı Askeri") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Crusader Deserter",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// Example: "Kaçak Haçlı Askeri" with "English" stored gives "Crusader Deserter".
				trueValue = Translate_Values [trueIndex];

			}


			if (w == "Köprübaşı") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Bridge Way",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}



			if (w == "Haçlı Gözlem Kulesi") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Watch Tower",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}



			if (w == "Terkedilmiş Ev") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Abandoned House",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}



			if (w == "Yol Kesiciler") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Road Bandits",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}



			if (w == "Kale İnşaatı") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Castle Construction",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}



			if (w == "Darı Ambarı") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Warehouse",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}




			if (w == "Yağmalanmış Konak") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Looted House",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// The title key has a capital first letter only, so the caller's string must use
				// the same capitalisation.
				trueValue = Translate_Values [trueIndex];

			}



			if (w == "Kasaba Surları") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Walls of Town",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}



			if (w == "Taş Kule") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Stone Tower",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}



			if (w == "Harabe") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Ruins",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				// Example: "Harabe" with "English" stored gives "Ruins"; with "Turkish" stored it
				// gives "Harabe".
				trueValue = Translate_Values [trueIndex];

			}



			if (w == "Dağ Evi") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Mountain House",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}



			// This is the second test of "Taş Kule". Both this block and the one above assign
			// "Stone Tower" under English, so the value returned does not change.
			if (w == "Taş Kule") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"Stone Tower",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}



			// Example: "TR" gives "TR" under Turkish or any other stored value, and "EN" under
			// English.
			if (w == "TR") {

				string[] Translate_Values;
				Translate_Values = new string[9]{
					w,
					"EN",
					"SP",
					"RU",
					"FR",
					"DE",
					"IT",
					"CH",
					"AR"
				};
				trueValue = Translate_Values [trueIndex];

			}







		}

		// This returns whatever the last matching block assigned, or the input when no block
		// matched.
		return trueValue;

	}












}
