// Issue 7, the ring master's events: levels 47-55 (RingMasterLevel) played from their setup with
// host input (the hat tapped, the ring master's button tapped, simulated time), then the rules:
// a finished event is not run again, and GameState's save and restore replay it.
using System;
using System.Linq;
using GameHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace GameTests
{
	[Collection("engine")]
	public class RingMasterTests : RunTests
	{
		// The ring master's intro: 0.8 s, the laugh, 3 s more, then the event.
		const float EventDelay = 3.8f;

		static RingMasterEvents Events { get { return UnityEngine.Object.FindObjectOfType<RingMasterEvents>(); } }

		static PlatformerBunnyMovement[] Bunnies()
		{
			return GameObject.FindGameObjectsWithTag("Player").Select(b => b.GetComponent<PlatformerBunnyMovement>()).ToArray();
		}

		void TapHat(float x = 0f)
		{
			run.Do("tapat " + x + " " + LevelScene.HatPoint.y);
		}

		void RingMaster()
		{
			run.Do("tap Button_RingMaster");
		}

		void Wait(float seconds)
		{
			run.Do("wait " + seconds);
		}

		// ---- The jobs ----

		[Fact]
		public void InvertAndFlipTheScreen()
		{
			Start(RingMasterLevel.InvertAndFlip);
			Wait(IntroTime);
			TapHat();
			Wait(1.4f);	// the bunny has turned at the wall and walks to the goal
			RingMaster();

			// Every walker is held and the ring master's intro plays.
			Assert.All(Bunnies(), b => Assert.True(b.disrupted));
			Assert.True(HostRun.Shown("RingMasterAnimation"));
			Assert.True(GameObject.Find("RingMasterAnimation").GetComponent<Animation>().IsPlaying("anim__RingMasterEventIntro"));
			Assert.True(Achieved("RM_EVENT"));
			Wait(EventDelay + 0.2f);
			Assert.True(HostRun.Shown("EventQuotesInvert"));
			Assert.True(HostRun.Shown("EventQuotesFlip"));
			Wait(2f);

			Assert.False(HostRun.Shown("EventQuotesInvert"));
			Assert.True(Events.invertScreenDone);
			Assert.True(Events.screenFlipDone);
			Transform camera = Camera.main.transform;
			Assert.Equal(10f, camera.position.z);
			// Turned about Y (invert), then rolled about Z (flip).
			Assert.True(camera.forward.z < -0.99f);
			Assert.True(camera.up.y < -0.99f);
			Assert.Equal(180f, Mathf.Round(GameObject.Find("CanvasHolder").transform.eulerAngles.z));

			// The walkers are free again: the next bunny walks into the goal.
			TapHat();
			Assert.All(Bunnies(), b => Assert.False(b.disrupted));
			Wait(5f);
			Assert.Equal(2, State.savedBunnies);
			Assert.Empty(Errors());
		}

		[Fact]
		public void ShakeAndInkSplashFreeTheWalkers()
		{
			Start(RingMasterLevel.ShakeAndInk);
			Wait(IntroTime);
			TapHat();
			Wait(0.2f);
			RingMaster();
			PlatformerBunnyMovement bunny = Bunnies().Single();
			Assert.True(bunny.disrupted);

			// Held, it kept its speed into the wall at x 4.5, which stopped it short of the trap behind.
			Wait(EventDelay + 0.2f);
			Assert.False(bunny.disrupted);
			Assert.False(State.isPaused);
			Assert.InRange(bunny.transform.position.x, 3f, 4.25f);
			Assert.Equal(0, State.lostBunnies);
			Assert.Empty(Errors());
		}

		[Fact]
		public void FallingAndHiddenDangers()
		{
			Start(RingMasterLevel.Dangers);
			Wait(IntroTime);
			// Hidden until the event.
			Assert.False(HostRun.Shown("HiddenFireTrap"));
			RingMaster();
			Wait(EventDelay + 0.1f);

			GameObject falling = GameObject.Find("FallingDanger(Clone)/FallingFireTrap");
			Assert.NotNull(falling);
			Assert.True(HostRun.Shown("HiddenFireTrap"));
			Assert.NotNull(GameObject.Find("RMSmokePoof(Clone)"));
			Assert.True(Events.hiddenDangerShown);
			float y = falling.transform.position.y;
			Wait(0.5f);
			Assert.True(falling.transform.position.y < y);

			// The hidden fire trap now stands on the walk back to the goal.
			TapHat();
			Wait(5f);
			Assert.Equal(1, State.lostBunnies);
			Assert.Equal(0, State.savedBunnies);
			Assert.Empty(Errors());
		}

		[Fact]
		public void CageTheGoalAndFreeItWithTheKey()
		{
			Start(RingMasterLevel.CageTheGoal);
			Wait(IntroTime);
			HatGoalCage cage = UnityEngine.Object.FindObjectOfType<HatGoalCage>();
			HatCageKey key = UnityEngine.Object.FindObjectOfType<HatCageKey>();
			Assert.False(cage.isCageOn);
			Assert.False(key.isKeyOn);
			RingMaster();
			Wait(EventDelay + 1.5f);

			Assert.True(cage.isCageOn);
			Assert.True(cage.GetComponent<BoxCollider2D>().enabled);
			Assert.True(cage.mySprite.enabled);
			Assert.True(key.isKeyOn);
			Assert.True(key.GetComponent<BoxCollider2D>().enabled);
			Assert.True(Events.hatGoalCagedDone);

			// The bunny takes the key on its way back: the cage opens and the bunny is saved.
			TapHat();
			Wait(5f);
			Assert.False(key.isKeyOn);
			Assert.False(cage.isCageOn);
			Assert.False(cage.GetComponent<BoxCollider2D>().enabled);
			Assert.Equal(1, State.savedBunnies);
			Assert.Empty(Errors());
		}

		[Fact]
		public void SwitchTheHats()
		{
			Start(RingMasterLevel.SwitchTheHats);
			Wait(IntroTime);
			RingMaster();
			Wait(EventDelay + 2.2f);

			Spawner spawner = GameObject.Find("HatSpawner").GetComponent<Spawner>();
			Assert.Equal(RingMasterLevel.SpawnHatNewPoint, spawner.transform.position);
			Assert.Equal(Spawner.SpawnDirection.LEFT, spawner.spawnDirection);
			Assert.Equal(RingMasterLevel.GoalHatNewPoint, GameObject.Find("HatGoal").transform.position);
			Assert.True(Events.hatSwitchDone);

			// The hat now stands where the goal was and sends its bunnies left.
			TapHat(RingMasterLevel.SpawnHatNewPoint.x);
			Assert.False(Bunnies().Single().isFacingRight);
			Wait(5f);
			Assert.Equal(1, State.savedBunnies);
			Assert.Empty(Errors());
		}

		[Fact]
		public void TheTigerMirrorsThePlatforms()
		{
			Start(RingMasterLevel.MirrorTiger);
			Wait(IntroTime);
			GameObject[] walls = GameObject.FindGameObjectsWithTag("Ground");
			float[] before = walls.Select(w => w.transform.position.x).ToArray();
			TapHat();
			Assert.True(run.Until(() => Bunnies().Length == 1 && Bunnies()[0].disrupted, 1f));
			Wait(1f);

			Assert.Equal(before.Select(x => -x), walls.Select(w => w.transform.position.x));
			// Half a turn about y: each wall faces the other way.
			Assert.All(walls, w => Assert.Equal(-1f, (w.transform.rotation * Vector3.right).x, 3));
			Assert.False(Bunnies().Single().disrupted);
			Assert.False(GameObject.FindGameObjectWithTag("GreenBarrel").GetComponent<ArrowAnimation>().enabled);
			Assert.Equal(new Vector3(-28f, -4f, 0f), GameObject.FindGameObjectWithTag("GreenBarrel").transform.position);
			Assert.Empty(Errors());
		}

		[Fact]
		public void TheTigerFlipsThePlatforms()
		{
			Start(RingMasterLevel.FlipTiger);
			Wait(IntroTime);
			GameObject platform = GameObject.Find("FlipPlatform");
			TapHat();
			Wait(1.5f);

			Assert.Equal(-2f, platform.transform.position.y);
			Assert.Equal(-1f, (platform.transform.rotation * Vector3.up).y, 3);
			Assert.Equal(2, platform.GetComponent<SpriteRenderer>().sortingOrder);
			Assert.Equal(new Vector3(45f, 0f, 0f), GameObject.FindGameObjectWithTag("BlueBarrel").transform.position);
			Assert.True(GameObject.Find("TigerFlip").GetComponent<EventNewTiger>().isGreen);
			Assert.Empty(Errors());
		}

		// ---- The rules ----

		/// <summary>SaveLevelState (what the portal calls), then the level loaded again: its restore runs.</summary>
		static void SaveAndComeBack(int level)
		{
			State.SaveLevelState();
			SceneManager.LoadScene(level);
			Engine.Frame();
			Engine.Frame();
		}

		/// <summary>The restore tells the portal it is back; these levels have no portal.</summary>
		static string[] ErrorsBesidesThePortal()
		{
			return Errors().Where(e => !e.Contains("OnReturnFromMinigame")).ToArray();
		}

		[Fact]
		public void AFinishedScreenEventIsNotRunAgainAndComesBackAfterARestore()
		{
			Start(RingMasterLevel.InvertAndFlip);
			RingMaster();
			Wait(EventDelay + 2f);
			Vector3 forward = Camera.main.transform.forward;
			Vector3 up = Camera.main.transform.up;

			// Again: both are done, nothing runs (no intro, the view stays as it is).
			RingMaster();
			Assert.False(GameObject.Find("RingMasterAnimation").GetComponent<Animation>().isPlaying);
			Wait(EventDelay + 2f);
			Assert.True(Vector3.Distance(forward, Camera.main.transform.forward) < 0.01f);
			Assert.True(Vector3.Distance(up, Camera.main.transform.up) < 0.01f);
			Assert.Equal(180f, Mathf.Round(GameObject.Find("CanvasHolder").transform.eulerAngles.z));

			SaveAndComeBack(RingMasterLevel.InvertAndFlip);
			Assert.True(Events.invertScreenDone);
			Assert.True(Events.screenFlipDone);
			Assert.True(Vector3.Distance(forward, Camera.main.transform.forward) < 0.01f);
			Assert.True(Vector3.Distance(up, Camera.main.transform.up) < 0.01f);
			Assert.Equal(10f, Camera.main.transform.position.z);
			Assert.Equal(180f, Mathf.Round(GameObject.Find("CanvasHolder").transform.eulerAngles.z));
			RingMaster();
			Assert.False(HostRun.Shown("RingMasterAnimation"));
			Assert.Empty(ErrorsBesidesThePortal());
		}

		[Fact]
		public void TheCageAndTheHiddenDangerComeBackAfterARestore()
		{
			Start(RingMasterLevel.CageTheGoal);
			RingMaster();
			Wait(EventDelay + 1.5f);
			SaveAndComeBack(RingMasterLevel.CageTheGoal);
			Wait(0.5f);
			Assert.True(Events.hatGoalCagedDone);
			Assert.True(UnityEngine.Object.FindObjectOfType<HatGoalCage>().isCageOn);
			Assert.True(UnityEngine.Object.FindObjectOfType<HatCageKey>().isKeyOn);
			RingMaster();
			Assert.False(HostRun.Shown("RingMasterAnimation"));

			Start(RingMasterLevel.Dangers);
			RingMaster();
			Wait(EventDelay + 1f);
			SaveAndComeBack(RingMasterLevel.Dangers);
			Wait(0.5f);
			Assert.True(Events.hiddenDangerShown);
			Assert.True(HostRun.Shown("HiddenFireTrap"));
			Assert.Empty(ErrorsBesidesThePortal());
		}

		[Fact]
		public void SwitchedHatsComeBackAfterARestore()
		{
			Start(RingMasterLevel.SwitchTheHats);
			RingMaster();
			Wait(EventDelay + 2.2f);
			SaveAndComeBack(RingMasterLevel.SwitchTheHats);
			Assert.True(Events.hatSwitchDone);
			Assert.Equal(RingMasterLevel.SpawnHatNewPoint, GameObject.Find("HatSpawner").transform.position);
			Assert.Equal(Spawner.SpawnDirection.LEFT, GameObject.Find("HatSpawner").GetComponent<Spawner>().spawnDirection);
			Assert.Equal(RingMasterLevel.GoalHatNewPoint, GameObject.Find("HatGoal").transform.position);
			Assert.Empty(ErrorsBesidesThePortal());
		}

		[Fact]
		public void ALockedCageTurnsTheBunniesBack()
		{
			Start(RingMasterLevel.CageTheGoal);
			Wait(IntroTime);
			RingMaster();
			Wait(EventDelay + 1.5f);
			// The key out of the walk: nothing opens the cage.
			UnityEngine.Object.FindObjectOfType<HatCageKey>().transform.position = new Vector3(20f, 20f, 0f);
			TapHat();
			Wait(6f);
			Assert.Equal(0, State.savedBunnies);
			Assert.Single(Bunnies());
			Assert.True(Bunnies()[0].transform.position.x > -2.5f);
		}
	}
}
