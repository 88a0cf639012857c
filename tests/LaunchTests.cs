// The start (issue 3): the game run from its first scene to the levels menu, as a player does,
// through the host's build list and input.
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests
{
	[Collection("engine")]
	public class LaunchTests
	{
		static GameIntro StartMenuIntro()
		{
			return Object.FindObjectsOfType<GameIntro>().Single(g => g.isStartMenu);
		}

		static string Music()
		{
			MusicManager[] all = Object.FindObjectsOfType<MusicManager>();
			Assert.Single(all);
			AudioClip clip = all[0].GetComponent<AudioSource>().clip;
			return clip == null ? null : clip.name;
		}

		/// <summary>The first launch, from the logo to the levels menu, then quit.</summary>
		static void FirstLaunch(HostRun run)
		{
			run.Start();
			run.Do("wait 17", "tap btn_TapToStart", "wait 12");
			Assert.Equal("Scene__LevelsMenu", Application.loadedLevelName);
			run.Do("quit");
		}

		[Fact]
		public void FirstLaunchPlaysTheStoryAndReachesTheLevelsMenu()
		{
			using (HostRun run = new HostRun())
			{
				run.Start();
				Assert.Equal("Scene__LogoIntro", Application.loadedLevelName);
				Assert.True(HostRun.Shown("LogoIntro"));
				Assert.False(HostRun.Shown("StartMenu"));

				// After the logo, the start menu with the story camera; tap to start waits for it.
				run.Do("wait 4.5");
				Assert.True(HostRun.Shown("StartMenu"));
				GameIntro intro = StartMenuIntro();
				Assert.True(intro.myCamera.GetComponent<Animation>().IsPlaying("anim_Cam_Story"));
				Assert.False(HostRun.Shown("btn_TapToStart"));
				Assert.False(intro.GetComponent<BoxCollider2D>().enabled);
				Assert.Equal(1, ObscuredPrefs.GetInt("FIRSTTIMEPLAYING", 0));

				// The story ends: logo and start button back, collider on, loading panel gone.
				run.Do("wait 12.5");
				Assert.True(HostRun.Shown("btn_TapToStart"));
				Assert.True(HostRun.Shown("GameLogo"));
				Assert.True(intro.GetComponent<BoxCollider2D>().enabled);
				Assert.False(HostRun.Shown("LoadingPanel"));

				// Tap to start: the rainbows and the hat intro, step by step.
				run.Do("tap btn_TapToStart", "wait 1.5");
				Assert.True(HostRun.Shown("Rainbows"));
				Assert.True(intro.myGameHatIntro.GetComponent<Animation>().IsPlaying("anim_GameHatIntro"));
				run.Do("wait 3.2");
				Assert.True(HostRun.Shown("BunnyGlowEffect"));
				Assert.True(HostRun.Shown("PanelWhiteScreen"));
				Assert.True(HostRun.Shown("BunnyOrb"));
				Assert.False(intro.myGameHatIntro.mainBunny.GetComponent<SpriteRenderer>().enabled);

				// The loading screen, then the levels menu through the loading scene.
				Assert.True(run.Until(() => Object.FindObjectOfType<LoadingImage>() != null, 3f));
				Assert.True(run.Until(() => Application.loadedLevelName == "Scene__LevelsMenu", 6f));
				Assert.Equal(new[] { "Scene__LogoIntro", "Scene_EmptyLoading", "Scene__LevelsMenu" }, run.SceneLoads());
				run.Do("wait 2.5");
				Assert.Null(Object.FindObjectOfType<LoadingImage>());
				Assert.Null(Object.FindObjectOfType<GameIntro>());
				Assert.NotNull(Object.FindObjectOfType<GameManager>());
				Assert.NotNull(Object.FindObjectOfType<SocialAchievementSystem>());

				// The flag is saved with the prefs.
				run.Do("quit");
				Engine.Reset(run.PrefsPath);
				Assert.Equal(1, ObscuredPrefs.GetInt("FIRSTTIMEPLAYING", 0));
			}
		}

		[Fact]
		public void LaterLaunchShowsTheIdleMenuAndReachesTheLevelsMenu()
		{
			using (HostRun run = new HostRun())
			{
				FirstLaunch(run);
				run.Start();
				run.Do("wait 4.5");
				GameIntro intro = StartMenuIntro();
				Assert.Equal(1, intro.isFirstTimePlaying);
				Animation cameraAnim = intro.myCamera.GetComponent<Animation>();
				Assert.True(cameraAnim.IsPlaying("anim_Cam_StoryMenuIdle"));
				Assert.False(cameraAnim.IsPlaying("anim_Cam_Story"));
				Assert.False(HostRun.Shown("btn_SpeedUp"));
				Assert.True(HostRun.Shown("btn_TapToStart"));
				Assert.True(HostRun.Shown("LoadingPanel"));

				// The social login a second later: the network check first (here it asks a server on
				// this machine that answers), then the sign-in through the stand-in unlocks the menu.
				using (LocalServer online = new LocalServer())
				{
					ConnectivityChecker.probeUri = online.Uri;
					run.Do("wait 1");
				}
				Assert.True(intro.isFinishedLogIn);
				Assert.False(HostRun.Shown("LoadingPanel"));
				Assert.Contains(StandIn.Records, r => r.StartsWith("[Social] Authenticate"));

				run.Do("tap btn_TapToStart");
				Assert.True(run.Until(() => Application.loadedLevelName == "Scene__LevelsMenu", 12f));
				Assert.Equal(new[] { "Scene__LogoIntro", "Scene_EmptyLoading", "Scene__LevelsMenu" }, run.SceneLoads());
			}
		}

		[Fact]
		public void OfflineTheMenuUnlocksWithoutSignIn()
		{
			using (HostRun run = new HostRun())
			{
				FirstLaunch(run);
				run.Start();
				run.Do("wait 5.5");
				Assert.True(StartMenuIntro().isFinishedLogIn);
				Assert.False(HostRun.Shown("LoadingPanel"));
				Assert.DoesNotContain(StandIn.Records, r => r.StartsWith("[Social] Authenticate"));
			}
		}

		// An HTTP server on this machine that answers every request with a page.
		sealed class LocalServer : System.IDisposable
		{
			readonly System.Net.HttpListener listener = new System.Net.HttpListener();
			public readonly string Uri;

			public LocalServer()
			{
				System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
				probe.Start();
				Uri = "http://127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port + "/";
				probe.Stop();
				listener.Prefixes.Add(Uri);
				listener.Start();
				System.Threading.Tasks.Task.Run(Serve);
			}

			void Serve()
			{
				try
				{
					while (true)
					{
						System.Net.HttpListenerContext context = listener.GetContext();
						byte[] page = System.Text.Encoding.ASCII.GetBytes("<html>online</html>");
						context.Response.OutputStream.Write(page, 0, page.Length);
						context.Response.Close();
					}
				}
				catch (System.Exception) { }
			}

			public void Dispose() { listener.Close(); }
		}

		[Fact]
		public void MusicFollowsTheScenes()
		{
			using (HostRun run = new HostRun())
			{
				// First launch: the logo's track, the start menu's ten seconds later.
				run.Start();
				run.Do("wait 0.1");
				Assert.Equal("music_LogoIntro", Music());
				run.Do("wait 10");
				Assert.Equal("music_StartMenu", Music());

				// StickMusicToCamera put the player under the logo scene's camera (first launch only),
				// so it belongs to that scene and ends with it (Unity's rule; MusicMoveOutOfCamera
				// unparents it but leaves it in the scene): the loading scene is silent, and the levels
				// menu's MusicSpawner makes a new player with the menu music.
				run.Do("wait 7", "tap btn_TapToStart");
				Assert.True(run.Until(() => Application.loadedLevelName == "Scene_EmptyLoading", 10f));
				Assert.Empty(Object.FindObjectsOfType<MusicManager>());
				Assert.True(run.Until(() => Application.loadedLevelName == "Scene__LevelsMenu", 3f));
				run.Do("wait 0.1");
				Assert.Equal("music_Menu", Music());
				run.Do("quit");

				// A later launch: the player stays apart from the camera and lives on; the loading
				// scene keeps the start menu's track, and the levels menu fades to the menu music.
				run.Start();
				run.Do("wait 11");
				Assert.Equal("music_StartMenu", Music());
				run.Do("tap btn_TapToStart");
				Assert.True(run.Until(() => Application.loadedLevelName == "Scene_EmptyLoading", 10f));
				Assert.Equal("music_StartMenu", Music());
				Assert.True(run.Until(() => Application.loadedLevelName == "Scene__LevelsMenu", 3f));
				run.Do("wait 0.5");
				Assert.Equal("music_StartMenu", Music());
				run.Do("wait 2");
				Assert.Equal("music_Menu", Music());
			}
		}

		[Fact]
		public void LevelsMenuStartedOnItsOwnMakesTheLastingObjectsAndItsMusic()
		{
			using (HostRun run = new HostRun())
			{
				run.Start("Scene__LevelsMenu");
				run.Do("wait 0.1");
				Assert.Equal("music_Menu", Music());
				Assert.NotNull(GameManager.instance);
				Assert.NotNull(AdsManager.instance);
				Assert.True(HostRun.Shown("UIButtonSounds"));
				Assert.True(HostRun.Shown("GameAnalytics"));
				Assert.NotNull(Object.FindObjectOfType<SocialAchievementSystem>());
			}
		}

		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void LoadingManagerLoadsByNameAndByIndexThroughTheLoadingScene(bool byIndex)
		{
			using (HostRun run = new HostRun())
			{
				run.Start("Scene__LevelsMenu");
				run.Do("wait 0.5");
				LoadingManager loading = Object.FindObjectOfType<LoadingManager>();
				string target = byIndex ? BuildList.LevelName(5) : "Scene__Story";
				if (byIndex) loading.LoadLevel(5);
				else loading.LoadLevel(target);

				Assert.True(run.Until(() => Application.loadedLevelName == target, 10f));
				Assert.Equal(new[] { "Scene__LevelsMenu", "Scene_EmptyLoading", target }, run.SceneLoads());
				Assert.Equal(byIndex ? 5 : Engine.SceneNames.IndexOf("Scene__Story"), Application.loadedLevel);
				// The loading screen fades out over the new scene and goes.
				Assert.NotNull(Object.FindObjectOfType<LoadingImage>());
				run.Do("wait 2.5");
				Assert.Null(Object.FindObjectOfType<LoadingImage>());
			}
		}
	}
}
