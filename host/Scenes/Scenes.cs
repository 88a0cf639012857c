// The scene setups (one method per scene, or per kind of scene), named in the build list
// (BuildList.cs). Setups that later issues write are plain for now: Empty only makes the lasting
// objects, so those scenes load and the run goes on.
namespace GameHost
{
	public static partial class Scenes
	{
		/// <summary>A scene whose objects come in a later issue.</summary>
		public static void Empty()
		{
			Persistent.Ensure();
		}

		/// <summary>An ordinary level (build index = level number, 1 to 63).</summary>
		public static void Level(int index)
		{
			Empty();
		}

		/// <summary>A boss level: 13, 28, 45 and 64 (bossNumber 1 to 4).</summary>
		public static void BossLevel(int bossNumber)
		{
			BossScene.Build(bossNumber);
		}

		/// <summary>A mini game (number 1 to 9, UIManager's MG01..MG09).</summary>
		public static void MiniGame(int number)
		{
			if (MiniGamesPart1.Build(number)) return;
			if (MiniGamesPart2.Setup(number)) return;
			Empty();
		}
	}
}
