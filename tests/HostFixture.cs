// What every test of a run needs: its own saved-prefs folder, the engine reset, the build list
// registered and a scene booted, then the host's own commands (HostCommands) as input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
			return GameObject.Find(name) != null;
		}

		public void Dispose()
		{
			HostCommands.Print = line => { if (Engine.Output != null) Engine.Output(line); };
			try { Directory.Delete(PrefsPath, true); } catch (IOException) { }
		}
	}
}
