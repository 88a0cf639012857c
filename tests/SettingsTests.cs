// Settings, music and sound, and the game's languages (issue 12), through the start menu and the
// levels menu as the host builds them, with the host's input.
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GameHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
	/// <summary>
	/// xUnit runs the tests of one collection one after another, never in parallel; these tests
	/// change engine-wide state such as saved prefs, the loaded scene and
	/// Application.systemLanguage.
	/// </summary>
	[Collection("engine")]
	public class SettingsTests
	{
		/// <summary>
		/// Asserts that exactly one MusicManager exists, so a second one left behind by a scene
		/// load fails the test instead of being read by chance; returns that one's AudioSource.
		/// </summary>
		static AudioSource Music()
		{
			MusicManager[] all = Object.FindObjectsOfType<MusicManager>();
			Assert.Single(all);
			return all[0].GetComponent<AudioSource>();
		}

		/// <summary>
		/// Looks the object up by name through HostCommands.Named and returns its UI Text
		/// component.
		/// </summary>
		static Text Text(string name)
		{
			return HostCommands.Named(name).GetComponent<Text>();
		}

		// ---- Music and sound ----

		[Fact]
		public void TheTogglesMuteAndRestoreMusicAndSoundAndTheScrollbarsShowIt()
		{
			// Each test owns its HostRun and disposes it when the block ends, even when an assert
			// throws.
			using (HostRun run = new HostRun())
			{
				// A fresh install: one tap mutes.
				run.Start("Scene__LevelsMenu");
				// The one-second wait lets the panel finish rising; the panel test below shows
				// that a tap while it moves is ignored.
				run.Do("wait 0.5", "tap btn_settingsmenu", "wait 1");
				Assert.True(Object.FindObjectOfType<SettingsMenu>().isSettingMenuUp);
				run.Do("tap btn_Music");
				// The read defaults to 1 when the key is missing, so getting 0 proves the tap
				// wrote 0.
				Assert.Equal(0f, ObscuredPrefs.GetFloat("MUSICVOLUME", 1f));
				Assert.Equal(0f, Music().volume);
				Assert.True(HostRun.Shown("LockMusic"));
				run.Do("tap btn_Sound");
				Assert.Equal(0f, ObscuredPrefs.GetFloat("SOUNDVOLUME", 1f));
				Assert.True(HostRun.Shown("LockSound"));

				// Muted sound: a level button plays no click.
				run.Do("tap btn_settingsmenu", "wait 1", "tap LevelMenuUIButton_1");
				Assert.False(HostCommands.Named("UIButtonSounds").GetComponent<AudioSource>().isPlaying);
				// Quitting and starting again checks that the muted volumes survive into the next
				// launch.
				run.Do("quit");

				// The next launch: the saved volumes, the locks and the scrollbars show them.
				run.Start("Scene__LevelsMenu");
				run.Do("wait 0.5");
				Assert.Equal(0f, Music().volume);
				Assert.True(HostRun.Shown("LockMusic"));
				Assert.True(HostRun.Shown("LockSound"));
				// A scrollbar value of 0 matches the saved volume of 0.
				Assert.Equal(0f, HostCommands.Named("Scrollbar_Music").GetComponent<Scrollbar>().value);
				Assert.Equal(0f, HostCommands.Named("Scrollbar_Sound").GetComponent<Scrollbar>().value);

				// One tap each turns them back on; the sound test plays and so do the clicks.
				run.Do("tap btn_settingsmenu", "wait 1", "tap btn_Music", "tap btn_Sound");
				// No default is passed here, because the tap has already written the key.
				Assert.Equal(1f, ObscuredPrefs.GetFloat("MUSICVOLUME"));
				Assert.Equal(1f, ObscuredPrefs.GetFloat("SOUNDVOLUME"));
				Assert.Equal(1f, Music().volume);
				Assert.False(HostRun.Shown("LockMusic"));
				// Turning sound back on plays the settings menu's own AudioSource as a test sound.
				Assert.True(HostCommands.Named("SettingsMenu").GetComponent<AudioSource>().isPlaying);
				run.Do("tap btn_settingsmenu", "wait 1", "tap LevelMenuUIButton_1");
				Assert.True(HostCommands.Named("UIButtonSounds").GetComponent<AudioSource>().isPlaying);
			}
		}

		[Fact]
		public void TheMusicPlaysAtTheSavedVolumeWithEachWorldsTrackAndAQuarterWhilePaused()
		{
			using (HostRun run = new HostRun())
			{
				// The volume is written before run.Start, so the launch reads 0.8 as if an earlier
				// session had saved it.
				SavedPrefs.Write(run, ("MUSICVOLUME", 0.8f));
				run.Start("Scene__LevelsMenu");
				run.Do("wait 0.5");
				Assert.Equal("music_Menu", Music().clip.name);
				Assert.Equal(0.8f, Music().volume, 3);

				// The two arrays pair by index: level 1 gets music_Circus, 14 music_City, 29
				// music_Forest, 46 music_HappyFarm and 65 music_MiniGames.
				string[] tracks = { "music_Circus", "music_City", "music_Forest", "music_HappyFarm", "music_MiniGames" };
				int[] levels = { 1, 14, 29, 46, 65 };
				for (int i = 0; i < levels.Length; i++)
				{
					Object.FindObjectOfType<LoadingManager>().LoadLevel(levels[i]);
					// Assert.True fails the test if run.Until gives up after 10 s without the
					// level loaded.
					Assert.True(run.Until(() => Application.loadedLevel == levels[i], 10f));
					// The track and volume are read only after 4 s of simulated time in the new
					// level.
					run.Do("wait 4");
					Assert.Equal(tracks[i], Music().clip.name);
					Assert.Equal(0.8f, Music().volume, 3);
				}

				// Back in a circus level, paused: a quarter of the volume; resumed: the whole.
				Object.FindObjectOfType<LoadingManager>().LoadLevel(3);
				Assert.True(run.Until(() => Application.loadedLevel == 3, 10f));
				run.Do("wait 4", "tap Button_Pause");
				// A quarter of the saved 0.8 is 0.2, compared to 3 decimal places.
				Assert.Equal(0.2f, Music().volume, 3);
				// Taps the UnPause object by whatever name it has in the scene.
				run.Do("tap " + Object.FindObjectOfType<UnPause>().name);
				Assert.Equal(0.8f, Music().volume, 3);
			}
		}

		/// <summary>
		/// Runs twice: with the sound saved at 0 and at 1.
		/// </summary>
		[Theory]
		[InlineData(0f)]
		[InlineData(1f)]
		public void SoundsPlayOnlyWithSoundOn(float soundVolume)
		{
			using (HostRun run = new HostRun())
			{
				SavedPrefs.Write(run, ("SOUNDVOLUME", soundVolume));
				run.Start("Scene__LevelsMenu");
				run.Do("wait 0.5");
				SetSoundVolume click = HostCommands.Named("UIButtonSounds").GetComponent<SetSoundVolume>();
				click.PlayUIButtonSound();
				// The expected result follows the volume: 0 gives a silent click and 1 gives a
				// playing click.
				Assert.Equal(soundVolume > 0f, click.GetComponent<AudioSource>().isPlaying);

				// A train's hum fades in through its wire's warning, only with sound on.
				GameObject train = new GameObject("Train");
				AudioSource hum = train.AddComponent<AudioSource>();
				ElectricWireController wire = train.AddComponent<ElectricWireController>();
				wire.safeTime = 0.2f;
				wire.warningTime = 1f;
				TrainSoundController controller = train.AddComponent<TrainSoundController>();
				controller.audio = hum;
				controller.controller = wire;
				controller.fadeOutTime = 1f;
				// After 0.8 s the wire is past its 0.2 s safe time and short of 0.2 + 1 s; the hum
				// must exceed 0.3 only when sound is on.
				run.Do("wait 0.8");
				Assert.Equal(soundVolume > 0f, hum.volume > 0.3f);
			}
		}

		// ---- The language ----

		[Theory]
		[InlineData("btn_German", "German", "Einstellungen", 2)]
		[InlineData("btn_Portuguese", "Portuguese", "Configurações", 3)]
		[InlineData("btn_Arabic", "Arabic", "الإعدادات", 1)]
		[InlineData("btn_English", "English", "Settings", 0)]
		public void ALanguageButtonSavesTheLanguageAndTheReloadedMenuShowsIt(string button, string language, string title, int label)
		{
			// label is the index of the one txtLanguage_ object that should be shown: English 0,
			// Arabic 1, German 2, Portuguese 3.
			using (HostRun run = new HostRun())
			{
				run.Start("Scene__LevelsMenu");
				run.Do("wait 0.5", "tap btn_settingsmenu", "wait 1", "tap " + button, "wait 0.5");
				Assert.Equal(language, ObscuredPrefs.GetString("GameLanguage"));
				// Tapping a language reloads the levels menu, so two loads are recorded: the start
				// and the reload.
				Assert.Equal(new[] { "Scene__LevelsMenu", "Scene__LevelsMenu" }, run.SceneLoads());
				Assert.Equal(title, Text("txtSettingsTitle").text);
				for (int i = 0; i < 4; i++)
				{
					// Exactly one of txtLanguage_0 to txtLanguage_3 is shown, the one whose index
					// matches label.
					Assert.Equal(i == label, HostRun.Shown("txtLanguage_" + i));
				}
				Text music = Text("txtMusic");
				bool arabic = language == "Arabic";
				// Arabic right-aligns txtMusic and moves it to ArabicLabelSide; every other
				// language keeps UpperLeft at Panel_Settings' position.
				Assert.Equal(arabic ? TextAnchor.MiddleRight : TextAnchor.UpperLeft, music.alignment);
				Assert.Equal(arabic ? HostCommands.Named("ArabicLabelSide").transform.position : HostCommands.Named("Panel_Settings").transform.position, music.transform.position);
			}
		}

		[Fact]
		public void TheFirstLaunchTakesTheDeviceLanguageAndALaterOneKeepsTheChosenOne()
		{
			using (HostRun run = new HostRun())
			{
				// The finally block puts the device language back to English, so later tests in
				// the collection start from English even when an assert fails here.
				try
				{
					Application.systemLanguage = SystemLanguage.German;
					run.Start();
					run.Do("wait 5");
					Assert.Equal("German", ObscuredPrefs.GetString("GameLanguage"));
					Assert.Equal("Einstellungen", Text("txtSettingsTitle").text);
					// From the start menu a language tap restarts at Scene__LogoIntro rather than
					// reloading the levels menu.
					run.Do("tap btn_settingsmenu", "wait 1", "tap btn_Portuguese");
					Assert.Equal("Scene__LogoIntro", Application.loadedLevelName);
					run.Do("quit");

					// On the second launch the saved Portuguese wins over the device's German.
					run.Start();
					run.Do("wait 5");
					Assert.Equal("Portuguese", ObscuredPrefs.GetString("GameLanguage"));
					Assert.Equal("Configurações", Text("txtSettingsTitle").text);
				}
				finally
				{
					Application.systemLanguage = SystemLanguage.English;
				}
			}
		}

		// ---- The rest of the panel ----

		[Fact]
		public void ThePanelOpensAndClosesWithItsSidePanelsAndLinks()
		{
			using (HostRun run = new HostRun())
			{
				run.Start("Scene__LevelsMenu");
				run.Do("wait 0.5", "tap btn_settingsmenu");
				SettingsMenu menu = Object.FindObjectOfType<SettingsMenu>();
				Assert.True(menu.isSettingMenuUp);
				Assert.True(menu.GetComponent<Animation>().IsPlaying("anim_SettingsPanelGoingUp"));
				Assert.True(HostCommands.Named("Panel_StatsBox").GetComponent<Animation>().IsPlaying("anim_LevelMenuRibbonGoingUp"));
				// The shade stands at scale 5 while the panel is up and returns to 1 once it is
				// down.
				Assert.Equal(5f, HostCommands.Named("SettingsShade").transform.localScale.y);
				// A tap while it moves is ignored.
				run.Do("tap btn_settingsmenu");
				// Still up, so the second tap made while the panel was moving had no effect.
				Assert.True(menu.isSettingMenuUp);
				run.Do("wait 1");

				run.Do("tap btn_Credits");
				Assert.True(menu.panelSettings.GetComponent<Animation>().IsPlaying("anim_SettingsPanelGoingLeft_01"));
				run.Do("wait 1", "tap btn_CreditsBack");
				Assert.True(menu.panelSettings.GetComponent<Animation>().IsPlaying("anim_SettingsPanelGoingRight_01"));
				run.Do("wait 1", "tap btn_AboutUs");
				Assert.True(menu.panelSettings.GetComponent<Animation>().IsPlaying("anim_SettingsPanelGoingLeft_02"));
				run.Do("wait 1", "tap btn_AboutUsBack", "wait 1");
				// Both side panels have returned, so the panel is no longer on its left side.
				Assert.False(menu.isSettingMenuLeft);

				run.Do("tap btn_Website", "tap btn_Facebook", "tap btn_Twitter");
				// Assert.Equal compares the sequences in order, so the links must be opened in tap
				// order and no other url may be recorded.
				Assert.Equal(new[] { GameInfoData.gameWesbite, GameInfoData.FbLink, GameInfoData.TwitterLink }.Select(u => "[url] " + u),
					StandIn.Records.Where(r => r.StartsWith("[url] ")));
				Assert.Equal(Application.version, Text("txtVersion").text);

				run.Do("tap btn_settingsmenu");
				Assert.False(menu.isSettingMenuUp);
				Assert.True(menu.GetComponent<Animation>().IsPlaying("anim_SettingsPanelGoingDown"));
				run.Do("wait 1");
				Assert.Equal(1f, HostCommands.Named("SettingsShade").transform.localScale.y);
			}
		}

		[Fact]
		public void RemoveAdsClosesThePanelAndShowsThePurchasePanel()
		{
			using (HostRun run = new HostRun())
			{
				run.Start("Scene__LevelsMenu");
				run.Do("wait 0.5", "tap btn_settingsmenu", "wait 1", "tap btn_RemoveAds");
				Assert.False(Object.FindObjectOfType<SettingsMenu>().isSettingMenuUp);
				Assert.True(HostRun.Shown("IapPanel"));
			}
		}

		[Fact]
		public void UnlockAllLevelsOpensEveryButton()
		{
			using (HostRun run = new HostRun())
			{
				run.Start("Scene__LevelsMenu");
				run.Do("wait 0.5");
				// On a fresh install button 40 starts locked.
				Assert.False(HostCommands.Named("LevelMenuUIButton_40").GetComponent<Button>().interactable);
				run.Do("tap btn_settingsmenu", "wait 1", "tap btn_UnlockLevels", "wait 0.5");
				Assert.Equal(new[] { "Scene__LevelsMenu", "Scene__LevelsMenu" }, run.SceneLoads());
				// Every level and mini game from 1 to LevelCount + MiniGameCount must have its
				// _unlocked key set to 1; level 1 is taken as 1 without reading its key.
				Assert.All(Enumerable.Range(1, BuildList.LevelCount + BuildList.MiniGameCount), i => Assert.Equal(1, i == 1 ? 1 : ObscuredPrefs.GetInt(i + "_unlocked")));
				Assert.All(Object.FindObjectsOfType<LevelButton>(), b => Assert.True(b.GetComponent<Button>().interactable));
			}
		}

		[Fact]
		public void ResetAllDataForgetsEverythingAndRestartsAtTheLogo()
		{
			using (HostRun run = new HostRun())
			{
				// Keys of several types are saved before launch so the reset has data to clear.
				SavedPrefs.Write(run, ("FIRSTTIMEPLAYING", 1), ("5_unlocked", 1), ("GameLanguage", "German"), ("MUSICVOLUME", 0f));
				run.Start("Scene__LevelsMenu");
				run.Do("wait 0.5", "tap btn_settingsmenu", "wait 1", "tap btn_ResetData");
				Assert.Equal("Scene__LogoIntro", Application.loadedLevelName);
				// HasKey is false, so the keys are deleted, not merely set to zero.
				Assert.False(PlayerPrefs.HasKey("5_unlocked"));
				Assert.False(PlayerPrefs.HasKey("MUSICVOLUME"));
				// A launch anew: the story camera plays again and the device language is taken.
				run.Do("wait 5");
				// Exactly one GameIntro is the start menu; its camera plays the story animation,
				// as it does on a first launch.
				Assert.True(Object.FindObjectsOfType<GameIntro>().Single(g => g.isStartMenu).myCamera.GetComponent<Animation>().IsPlaying("anim_Cam_Story"));
				// The German saved earlier is gone, and the device language in effect, English
				// here, is taken again.
				Assert.Equal("English", ObscuredPrefs.GetString("GameLanguage"));
			}
		}
	}
}
