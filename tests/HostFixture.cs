// What every test of a run needs: its own saved-prefs folder, the engine reset, the build list
// registered and a scene booted, then the host's own commands (HostCommands) as input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests
{
	// The engine's state is static: tests that run it never run side by side.
	[CollectionDefinition("engine", DisableParallelization = true)]
	public class EngineCollection
	{
	}

	// Each test is a new launch of the game: the game's static fields go back to the values
	// they had before any test ran (an empty collection anew), as a new process would have them.
	static class GameStatics
	{
		static List<KeyValuePair<System.Reflection.FieldInfo, object>> initial;

		public static void Restore()
		{
			const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
			if (initial == null)
			{
				initial = new List<KeyValuePair<System.Reflection.FieldInfo, object>>();
				foreach (Type type in typeof(GameState).Assembly.GetTypes())
				{
					if (type.IsGenericTypeDefinition) continue;
					System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
					foreach (System.Reflection.FieldInfo f in type.GetFields(flags))
					{
						if (!f.IsLiteral && !f.IsInitOnly) initial.Add(new KeyValuePair<System.Reflection.FieldInfo, object>(f, f.GetValue(null)));
					}
				}
			}
			foreach (KeyValuePair<System.Reflection.FieldInfo, object> field in initial)
			{
				System.Collections.ICollection empty = field.Value as System.Collections.ICollection;
				field.Key.SetValue(null, empty != null && empty.Count == 0 && !(empty is Array) ? Activator.CreateInstance(empty.GetType()) : field.Value);
			}
		}
	}

	public sealed class HostRun : IDisposable
	{
		public readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "game-host-tests", Guid.NewGuid().ToString("N"));
		readonly List<string> printed = new List<string>();

		/// <summary>A fresh run on this test's prefs (kept from an earlier Start of the same test).</summary>
		public void Start(string scene = null)
		{
			GameStatics.Restore();
			Engine.Reset(PrefsPath);
			BuildList.Register();
			Engine.Output = null;
			HostCommands.Print = printed.Add;
			Engine.Boot(scene);
		}

		/// <summary>Host commands, one a line; a command the host rejects fails the test.</summary>
		public void Do(params string[] lines)
		{
			foreach (string line in lines)
			{
				printed.Clear();
				HostCommands.Run(line);
				Assert.DoesNotContain(printed, p => p.StartsWith("?"));
			}
		}

		/// <summary>Frames until the condition holds (at most maxSeconds); false if it never did.</summary>
		public bool Until(Func<bool> condition, float maxSeconds)
		{
			for (int frame = 0; frame < maxSeconds * 60f; frame++)
			{
				if (condition())
				{
					return true;
				}
				Engine.Frame();
			}
			return condition();
		}

		/// <summary>The scene loads so far, by name, in order.</summary>
		public List<string> SceneLoads()
		{
			return Engine.Log.Where(l => l.StartsWith("[scene] ")).Select(l => l.Substring(8, l.IndexOf(" (index") - 8)).ToList();
		}

		public static bool Shown(string name)
		{
			GameObject go = GameObject.Find(name);
			return go != null && go.activeInHierarchy;
		}

		public void Dispose()
		{
			HostCommands.Print = line => { if (Engine.Output != null) Engine.Output(line); };
			try { Directory.Delete(PrefsPath, true); } catch (IOException) { }
		}
	}

	/// <summary>What the test classes read from the game as it runs, written once for all of them.</summary>
	public abstract class HostTests
	{
		protected const float IntroTime = 8f;

		protected static GameState State { get { return UnityEngine.Object.FindObjectOfType<GameState>(); } }

		protected static T Find<T>() where T : UnityEngine.Object
		{
			return UnityEngine.Object.FindObjectOfType<T>();
		}

		/// <summary>The active object of that name, or null.</summary>
		protected static GameObject Find(string name)
		{
			return Engine.ActiveObjects().FirstOrDefault(go => go.name == name);
		}

		protected static string Text(string path)
		{
			return HostCommands.Named(path).GetComponent<UnityEngine.UI.Text>().text;
		}

		protected static string[] Errors()
		{
			return Engine.Log.Where(line => line.StartsWith("ERROR") || line.StartsWith("EXCEPTION")).ToArray();
		}

		protected static void AssertNoErrors()
		{
			Assert.DoesNotContain(Engine.Log, l => l.StartsWith("ERROR") || l.StartsWith("EXCEPTION"));
		}

		/// <summary>What the social stand-in records when the achievement (its id after ANDROID_ACHIEVEMENT_ID_) is reported.</summary>
		protected static string Achievement(string id)
		{
			return "[Social] ReportProgress(ANDROID_ACHIEVEMENT_ID_" + id + ", 100)";
		}

		protected static bool Achieved(string id)
		{
			return StandIn.Records.Contains(Achievement(id));
		}

		// ---- Mini games ----

		protected const int NewBestCoins = 8;	// BunnyBank: base 2 times 4
		protected const int PlainCoins = 2;

		protected static string Scene(int number)
		{
			return BuildList.MiniGameName(number);
		}

		protected static float SavedBest(int number)
		{
			return ObscuredPrefs.GetFloat(LevelScene.ScoreKeys()[Engine.SceneNames.IndexOf(Scene(number))], -1f);
		}

		/// <summary>A fresh run at the mini game, its tutorial closed.</summary>
		protected static void Play(HostRun run, int number)
		{
			run.Start(Scene(number));
			run.Do("wait 0.5");
			Assert.True(HostRun.Shown("Panel_TutorialIntro"));
			run.Do("tap btn_TutorialPlay", "wait 1.2");
			Assert.False(HostRun.Shown("Panel_TutorialIntro"));
		}

		protected static void AssertEndScreen(string score, string crowdPose, int coins)
		{
			Assert.True(HostRun.Shown("WinScreen"));
			Assert.Equal(score, Text("txtScore"));
			Assert.True(HostRun.Shown(crowdPose));
			Assert.Equal(coins, BunnyBank.getVirtualCurrencyCount());
			Assert.Contains(StandIn.Records, r => r.Contains("Resource Source currency=Coins amount=" + coins + " itemType=MiniGameReward"));
		}
	}

	/// <summary>A test class whose tests each have one run of their own (a new launch with each Start), ended with the test.</summary>
	public abstract class RunTests : HostTests, IDisposable
	{
		protected readonly HostRun run = new HostRun();

		public void Dispose()
		{
			run.Dispose();
		}

		/// <summary>A fresh run started at that level, its first frame run.</summary>
		protected virtual void Start(int level)
		{
			run.Start(level.ToString());
			Engine.Frame();
		}

		protected void TapHat()
		{
			run.Do("tapat " + LevelScene.HatPoint.x + " " + LevelScene.HatPoint.y);
		}

		/// <summary>The hat tapped that many times, gap seconds apart.</summary>
		protected void TapHat(int times, float gap)
		{
			for (int i = 0; i < times; i++)
			{
				run.Do("tapat " + LevelScene.HatPoint.x + " " + LevelScene.HatPoint.y, "wait " + gap);
			}
		}

		/// <summary>The level's intro done: the bank bunnies are in the hat (100 with ads removed) and the spawner is on.</summary>
		protected void WaitForIntro()
		{
			Spawner spawner = UnityEngine.Object.FindObjectOfType<Spawner>();
			Assert.True(run.Until(() => spawner.enabled, 60f));
		}

		/// <summary>An ordinary level won: every bunny it needs out of the hat and into the goal.</summary>
		protected void WinLevel()
		{
			WaitForIntro();
			for (int i = 0; i < LevelScene.TargetBunnies; i++)
			{
				TapHat();
				run.Do("wait 0.5");
			}
			run.Do("wait 12");
			Assert.True(UnityEngine.Object.FindObjectOfType<GameState>().levelComplete);
		}
	}
}
