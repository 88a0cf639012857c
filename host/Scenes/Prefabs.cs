// Templates the scripts Instantiate (made as prefabs, outside any scene), and the scene pieces
// many scenes share: the main camera with its MusicSpawner, and the LoadingManager.
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
	public static class Prefabs
	{
		/// <summary>The music player MusicSpawner makes when none is alive, with a clip per kind of scene.</summary>
		public static Transform MusicManagerPrefab()
		{
			GameObject go = Build.Obj("MusicManager");
			AudioSource source = Build.Add<AudioSource>(go);
			source.loop = true;
			MusicManager music = Build.Add<MusicManager>(go);
			music.myMenuMusic = Build.Sound("music_Menu", 60f);
			music.myMiniGamesMusic = Build.Sound("music_MiniGames", 60f);
			music.myCircusMusic = Build.Sound("music_Circus", 60f);
			music.myCityMusic = Build.Sound("music_City", 60f);
			music.myForestMusic = Build.Sound("music_Forest", 60f);
			music.myHappyFarmMusic = Build.Sound("music_HappyFarm", 60f);
			music.myLogoIntroMusic = Build.Sound("music_LogoIntro", 10f);
			music.myStartMenuMusic = Build.Sound("music_StartMenu", 60f);
			music.myBossLvlMusic = Build.Sound("music_BossLevel", 60f);
			music.myEndingCutsceneMusic01 = Build.Sound("music_EndingCutscene01", 60f);
			music.myEndingCutsceneMusic02 = Build.Sound("music_EndingCutscene02", 60f);
			music.myEndingCutsceneMusic03 = Build.Sound("music_EndingCutscene03", 60f);
			music.myEndCreditsMusic = Build.Sound("music_EndCredits", 60f);
			return Build.Prefab(go).transform;
		}

		/// <summary>
		/// The loading screen LoadingManager instantiates: a root (destroyed after the fade-out) with
		/// the LoadingImage child. The level one shows one of three faces and the loading texts
		/// (LoadingImage reads up to txtRandomLoadingText[5]); the portal one (mini games) only fades.
		/// </summary>
		public static Transform LoadingScreenPrefab(bool portal)
		{
			GameObject root = Build.Obj(portal ? "MiniGameLoadingScreen" : "LoadingScreen");
			GameObject go = Build.Obj("LoadingImage", root);
			Build.Add<Image>(go).sprite = new Sprite();
			LoadingImage loading = Build.Add<LoadingImage>(go);
			loading.isPortal = portal;
			if (!portal)
			{
				loading.myLoadingScreenFaces = new GameObject[3];
				for (int i = 0; i < 3; i++)
				{
					GameObject face = Build.Hidden(Build.Obj("LoadingFace_0" + (i + 1), go));
					Build.Add<Image>(face).sprite = new Sprite();
					loading.myLoadingScreenFaces[i] = face;
				}
				loading.txtLoading = Build.Text("txtLoading", go, "Loading");
				loading.txtLoading1 = Build.Text("txtLoading1", go, "...");
				string[] lines = { "Making magic", "Counting bunnies", "Polishing hats", "Feeding carrots", "Waking the ringmaster", "Almost there" };
				loading.txtRandomLoadingText = new Text[lines.Length];
				for (int i = 0; i < lines.Length; i++)
				{
					loading.txtRandomLoadingText[i] = Build.Text("txtLoadingMessage_0" + (i + 1), go, lines[i]);
					loading.txtRandomLoadingText[i].enabled = false;
				}
				loading.txtMakingMagic = loading.txtRandomLoadingText[0];
			}
			return Build.Prefab(root).transform;
		}

		/// <summary>LifeManager's refill popup and TimeManager's rewards panel (one template, RewardPopup.cs).</summary>
		public static RewardPanel RewardPanelPrefab()
		{
			return RewardPopup.Prefab();
		}

		/// <summary>
		/// The tagged main camera; with music, it carries the scene's MusicSpawner (which makes the
		/// MusicManager unless one lives on from an earlier scene).
		/// </summary>
		public static Camera MainCamera(bool music, bool isStartMenu = false)
		{
			Camera cam = Build.MainCamera();
			if (music)
			{
				MusicSpawner spawner = Build.Add<MusicSpawner>(cam.gameObject);
				spawner.myMusicManager = MusicManagerPrefab();
				spawner.isStartMenu = isStartMenu;
				spawner.myCamera = cam.gameObject;
			}
			return cam;
		}

		/// <summary>
		/// A LoadingManager on go (the object whose scripts send it "LoadLevel"), with the level and
		/// mini game loading screens.
		/// </summary>
		public static LoadingManager AddLoadingManager(GameObject go)
		{
			LoadingManager loading = Build.Add<LoadingManager>(go);
			loading.levelLoadingImageTemplate = LoadingScreenPrefab(false);
			loading.miniGameLoadingImageTemplate = LoadingScreenPrefab(true);
			return loading;
		}
	}
}
