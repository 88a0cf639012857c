// The settings panel, in the start menu and in the levels menu (SettingsPanel.Build): SettingsMenu
// with the panel's slide clips, its test sound, the shade (FadeIn / FadeOut), the music and sound
// locks, the side panels (credits, about us), the two scrollbars (SettingsScrollUpdate), the version
// number, and the buttons wired to SettingsMenu's public hooks. Texts that change with the language
// (LanguageTextSwitch, LanguageTextMeshSwitch, IfArabicMoveTo) are on the panel's title and labels.
using UnityEngine;
using UnityEngine.UI;
using static GameHost.Build;

namespace GameHost
{
	public static class SettingsPanel
	{
		public const float SlideLength = 0.5f;	// the panel's slide clips (shorter than WaitForMenu's second)

		/// <summary>
		/// Builds the panel under parent. statsBox is the levels menu's ribbon (Panel_StatsBox, with
		/// its clips), which SettingsMenu moves outside the start menu; null in the start menu.
		/// </summary>
		public static SettingsMenu Build(GameObject parent, bool isStartMenu, GameObject statsBox)
		{
			// The shade behind the panel: faded in and out by the panel (not on its own enable).
			GameObject shade = Ui("SettingsShade", parent);
			Build_Image(shade);
			FadeIn fadeIn = shade.AddComponent<FadeIn>();
			fadeIn.dontPlayOnEnable = true;
			fadeIn.timeToFadeIn = 0.5f;
			fadeIn.listToEnable = new GameObject[0];
			FadeOut fadeOut = shade.AddComponent<FadeOut>();
			fadeOut.dontPlayOnenable = true;
			fadeOut.usedForSettingsPanel = true;
			fadeOut.fadeTime = 0.5f;

			GameObject root = Ui("SettingsMenu", parent);
			SettingsMenu menu = root.AddComponent<SettingsMenu>();
			GameHost.Build.Clip(root, "anim_SettingsPanelGoingUp", SlideLength);
			GameHost.Build.Clip(root, "anim_SettingsPanelGoingDown", SlideLength);
			root.AddComponent<AudioSource>().playOnAwake = false;
			menu.soundTest = GameHost.Build.Sound("sfx_SoundTest", 0.5f);
			menu.isStartMenu = isStartMenu;
			menu.mainMenu = "Scene__LogoIntro";
			menu.backGroundShade = shade;
			menu.panelStatsBox = statsBox;
			menu.txtBossLevelToggle = new GameObject[0];

			// The settings button (LevelButton also plays its clip when a level is tapped).
			Button open = GameHost.Build.Button("btn_settingsmenu", root, menu.ToggleSettingsMenu);
			GameHost.Build.Clip(open.gameObject, "anim_settingbuttonGoingDown", SlideLength);

			GameObject panel = Ui("Panel_Settings", root);
			menu.panelSettings = panel;
			GameHost.Build.Clip(panel, "anim_SettingsPanelGoingLeft_01", SlideLength);
			GameHost.Build.Clip(panel, "anim_SettingsPanelGoingRight_01", SlideLength);
			GameHost.Build.Clip(panel, "anim_SettingsPanelGoingLeft_02", SlideLength);
			GameHost.Build.Clip(panel, "anim_SettingsPanelGoingRight_02", SlideLength);

			Text title = GameHost.Build.Text("txtSettingsTitle", panel, "Settings");
			LanguageTextSwitch titleSwitch = title.gameObject.AddComponent<LanguageTextSwitch>();
			titleSwitch.arabicText = "الإعدادات";
			titleSwitch.germanText = "Einstellungen";
			titleSwitch.portugueseText = "Configurações";
			titleSwitch.fontSizeArabic = 30;
			titleSwitch.fontSizeGerman = 24;
			titleSwitch.fontSizePortuguese = 24;
			titleSwitch.isBold = true;

			// One label per language, the matching one shown (LanguageTextMeshSwitch).
			GameObject language = Ui("LanguageLabel", panel);
			LanguageTextMeshSwitch labelSwitch = language.AddComponent<LanguageTextMeshSwitch>();
			string[] labels = { "Language", "اللغة", "Sprache", "Idioma" };
			labelSwitch.textDifferentLanguages = new GameObject[labels.Length];
			for (int i = 0; i < labels.Length; i++)
			{
				labelSwitch.textDifferentLanguages[i] = GameHost.Build.Hidden(GameHost.Build.Text("txtLanguage_" + i, language, labels[i]).gameObject);
			}

			// The music and sound labels move to the right side in Arabic (IfArabicMoveTo).
			Transform arabicSide = Ui("ArabicLabelSide", panel).transform;
			arabicSide.localPosition = new Vector3(200f, 0f, 0f);
			Text musicLabel = GameHost.Build.Text("txtMusic", panel, "Music");
			musicLabel.gameObject.AddComponent<IfArabicMoveTo>().arabicAdjustPos = arabicSide;

			menu.LockMusic = GameHost.Build.Hidden(Ui("LockMusic", panel));
			menu.LockSound = GameHost.Build.Hidden(Ui("LockSound", panel));
			GameHost.Build.Button("btn_Music", panel, menu.ChangeMusicVolume);
			GameHost.Build.Button("btn_Sound", panel, menu.ChangeSoundVolume);
			Scrollbar(panel, "Scrollbar_Music", true);
			Scrollbar(panel, "Scrollbar_Sound", false);

			GameHost.Build.Button("btn_Arabic", panel, menu.SwitchLanguageToArabic);
			GameHost.Build.Button("btn_English", panel, menu.SwitchLanguageToEnglish);
			GameHost.Build.Button("btn_German", panel, menu.SwitchLanguageToGerman);
			GameHost.Build.Button("btn_Portuguese", panel, menu.SwitchLanguageToPortuguese);

			GameHost.Build.Button("btn_Credits", panel, menu.ToggleCreditsMenu);
			GameHost.Build.Button("btn_AboutUs", panel, menu.ToggleAboutUsMenu);
			GameHost.Build.Button("btn_ResetData", panel, menu.ResetAllPlayerPrefsData);
			GameHost.Build.Button("btn_UnlockLevels", panel, menu.UnlockLevels);
			GameHost.Build.Button("btn_ReplayStory", panel, menu.SetStorySetting);
			GameHost.Build.Button("btn_Website", panel, menu.VisitCompanyWesbite);
			GameHost.Build.Button("btn_Facebook", panel, menu.VisitFb);
			GameHost.Build.Button("btn_Twitter", panel, menu.VisitTwitter);
			GameHost.Build.Button("btn_RemoveAds", panel, menu.showIapScreen);

			Text version = GameHost.Build.Text("txtVersion", panel, "");
			version.gameObject.AddComponent<GetVersionNumber>().myVersionNumber = version;

			// The side panels the credits and about us buttons slide to, with their own back buttons.
			GameObject credits = Ui("Panel_Credits", panel);
			GameHost.Build.Text("txtCredits", credits, GameInfoData.gameDeveloper);
			GameHost.Build.Button("btn_CreditsBack", credits, menu.ToggleCreditsMenu);
			GameObject about = Ui("Panel_AboutUs", panel);
			GameHost.Build.Text("txtAboutUs", about, GameInfoData.gameDescription);
			GameHost.Build.Button("btn_AboutUsBack", about, menu.ToggleAboutUsMenu);
			return menu;
		}

		static void Scrollbar(GameObject parent, string name, bool music)
		{
			GameObject go = Ui(name, parent);
			go.AddComponent<Scrollbar>();
			SettingsScrollUpdate update = go.AddComponent<SettingsScrollUpdate>();
			update.isMusicScroll = music;
			update.isSoundScroll = !music;
		}

		static void Build_Image(GameObject go)
		{
			go.AddComponent<Image>().sprite = new Sprite();
		}
	}
}
