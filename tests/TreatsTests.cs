// Issue 5: levels with treats, a key and caged animals, and the portal to a secret mini game and
// back, played from their setups (TreatsLevel) with host input; then the rules those rest on.
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using GameHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
	[Collection("engine")]
	public class TreatsTests : RunTests
	{
		static readonly SequentialPickup.Type[] CherryKeyStrawberry = { SequentialPickup.Type.Cherry, SequentialPickup.Type.Key, SequentialPickup.Type.Strawberry };

		/// <summary>The level loaded again in the same run, as the game loads it, its Start methods run.</summary>
		static void Load(int level)
		{
			SceneManager.LoadScene(level);
			Engine.Run(0.1f);
		}

		static PickupManager Pickups { get { return UnityEngine.Object.FindObjectOfType<PickupManager>(); } }

		static bool PortalOpen()
		{
			GameObject portal = GameObject.Find("Portal");
			return portal != null && portal.GetComponent<SpriteRenderer>().enabled && portal.GetComponent<Collider2D>().enabled;
		}

		const string WinPanel = "Canvas_InGame/Panel_Win-J/";

		/// <summary>
		/// The portal level from the start: the first bunny catches the treats and the key and frees
		/// the animals, the second enters the open portal (a third, just behind it, is sent back to
		/// the hat); the secret mini game (Feed Me) is played until its end screen, whose button leads
		/// back to the level.
		/// </summary>
		void PortalTrip(Action beforePortal = null, Action atPortal = null)
		{
			Start(TreatsLevel.PortalLevel);
			run.Do("wait " + IntroTime);
			TapHat(1, 0.5f);
			Assert.True(run.Until(PortalOpen, 10f));
			if (beforePortal != null) beforePortal();
			TapHat(2, 0.3f);
			Assert.True(run.Until(() => State.isPaused, 1f));
			if (atPortal != null) atPortal();
			Assert.True(run.Until(() => Application.loadedLevelName == "Sc_MG_01", 10f));
			run.Do("wait 0.5", "tap btn_TutorialPlay");
			Assert.True(run.Until(() => HostRun.Shown("btn_ResumeLevel"), 20f));
			run.Do("tap btn_ResumeLevel");
			Assert.True(run.Until(() => Application.loadedLevelName == "Sc_Level_14", 2f));
			Engine.Frame();
			Engine.Frame();
		}

		// ---- The jobs ----

		[Fact]
		public void CatchTheTreatsInOrderLightsThePieAndTheWinScreenShowsThem()
		{
			Start(TreatsLevel.KeyLevel);
			run.Do("wait " + IntroTime);
			TapHat(1, 0.25f);
			// Cherry (x 1.5), then the key (x 3): the right order so far, the pie moves on.
			Assert.True(run.Until(() => Pickups.currentSequence.Count == 2, 3f));
			Assert.Equal(2, State.TreatsCount);
			Assert.False(Pickups.isChainBroken);
			TapHat(2, 1f);
			// The strawberry on the way back completes the sequence: every slot turns gold.
			Assert.True(run.Until(() => Pickups.isPUChained, 5f));
			Assert.Equal(CherryKeyStrawberry, Pickups.currentSequence);
			Engine.Run(1.5f);
			foreach (string type in new[] { "Cherry", "Key", "Strawberry" })
			{
				Image slot = GameObject.Find("Canvas_InGame/Panel_Game/PUChain/PUPie-J").GetComponentsInChildren<Image>().First(i => i.name == "Indicator_" + type + "(Clone)");
				Assert.Equal(type + "_Gold", slot.sprite.name);
			}
			Assert.True(HostRun.Shown("Canvas_InGame/DiscoBall/DiscoBallSprite"));

			Assert.True(run.Until(() => State.levelComplete, 15f));
			Engine.Run(4f);
			Assert.Equal(3, State.savedBunnies);
			Assert.Equal(3, State.TreatsCount);
			Assert.Equal(100f, ObscuredPrefs.GetFloat("LEVEL_SCORE_16", 0f));
			// The win screen: the treats caught, the pie graded slot by slot, the counts.
			Assert.True(HostRun.Shown(WinPanel + "TreatsCaught/Caught_Cherry"));
			Assert.True(HostRun.Shown(WinPanel + "TreatsCaught/Caught_Key"));
			Assert.True(HostRun.Shown(WinPanel + "TreatsCaught/Caught_Strawberry"));
			Assert.False(HostRun.Shown(WinPanel + "TreatsCaught/Caught_Lollipop"));
			for (int i = 0; i < 3; i++)
			{
				Assert.True(HostRun.Shown(WinPanel + "WinScreenPie/WinSlice" + i + "/Grade/Active"));
				Assert.Equal("Tick", GameObject.Find(WinPanel + "WinScreenPie/WinSlice" + i + "/TickCross").GetComponent<Image>().sprite.name);
			}
			Assert.Equal("3/3", Text(WinPanel + "WinScreenStats/Pickups"));
			Assert.Equal("3/3", Text(WinPanel + "WinScreenStats/OrderFollowed"));
			Assert.True(GameObject.Find(WinPanel + "WinScreenPickupIndicators/Indicator_Key(Clone)").GetComponent<Image>().enabled);
			Assert.True(HostRun.Shown(WinPanel + "WS_Treats"));
			Assert.True(run.Until(() => HostRun.Shown(WinPanel + "Panel_ShareControls"), 5f));
			Assert.True(HostRun.Shown(WinPanel + "WinScreenStats/ResultsRibbon/Text_Perfect"));
			Assert.Empty(Errors());
		}

		[Fact]
		public void AWrongTreatBreaksTheChainAndTheLevelEndsWithTheFailedPopup()
		{
			Start(TreatsLevel.WrongTreatLevel);
			run.Do("wait " + IntroTime);
			TapHat(1, 0.25f);
			// Cherry, then the lollipop, which is not in the sequence (Cherry, Strawberry).
			Assert.True(run.Until(() => Pickups.isChainBroken, 3f));
			Assert.True(UnityEngine.Object.FindObjectOfType<Goal>().sequenceHasFailed);
			Assert.False(Pickups.isPUChained);
			Engine.Run(1.5f);
			// The pie's intro shows the wrong-order notice and grays the slots; the achievement.
			Assert.True(HostRun.Shown("Canvas_InGame/PUsUIPieIntro/txtWrongOrder"));
			Assert.False(HostRun.Shown("Canvas_InGame/PUsUIPieIntro/txtRightOrder"));
			Assert.True(Achieved("BREAKING_BAD"));
			Engine.Run(2f);
			Assert.Equal("Cherry_Gray", GameObject.Find("Canvas_InGame/Panel_Game/PUChain/PUPie-J/Slice0/Indicator_Cherry(Clone)").GetComponent<Image>().sprite.name);

			// With the sequence failed, the first bunny home ends the level, and the popup follows.
			Assert.True(run.Until(() => State.savedBunnies == 1, 15f));
			Assert.True(run.Until(() => State.levelComplete, 2f));
			Assert.Equal(1, ObscuredPrefs.GetInt("15_complete", 0));
			Assert.False(HostRun.Shown("Canvas_InGame/FailedSequencePopup/Panel_FailedSequence"));
			Engine.Run(7f);
			Assert.True(HostRun.Shown("Canvas_InGame/FailedSequencePopup/Panel_FailedSequence"));
			Assert.True(HostRun.Shown(WinPanel + "TreatsCaught/Caught_Lollipop"));
			// Slot 1 wanted the strawberry and got the lollipop: the order was not followed.
			Assert.True(HostRun.Shown(WinPanel + "WinScreenPie/WinSlice0/Grade/Active"));
			Assert.True(HostRun.Shown(WinPanel + "WinScreenPie/WinSlice1/Grade/Inactive"));
			Assert.Equal("Cross", GameObject.Find(WinPanel + "WinScreenPie/WinSlice1/TickCross").GetComponent<Image>().sprite.name);
			Assert.Equal("2/2", Text(WinPanel + "WinScreenStats/Pickups"));
			Assert.Equal("1/2", Text(WinPanel + "WinScreenStats/OrderFollowed"));
			Assert.Empty(Errors());
		}

		[Fact]
		public void TheKeyFreesTheCagedAnimalsForTheAnimalBonus()
		{
			Start(TreatsLevel.KeyLevel);
			run.Do("wait " + IntroTime);
			TapHat(1, 0.25f);
			Assert.True(run.Until(() => State.gotKey, 3f));
			Assert.True(GameObject.Find("CagedAnimals").GetComponent<Animation>().IsPlaying("anim_AnimalCageShake"));
			Assert.True(Achieved("KEYBLADE_MASTER"));
			Assert.Equal(0, State.AnimalsCount);

			// On the way back the bunny reaches the cage (x -2.2): the animals are freed and counted.
			Assert.True(run.Until(() => State.AnimalsCount == 1, 5f));
			Engine.Frame();
			Assert.Null(GameObject.Find("CagedAnimals"));
			Assert.Single(State.CagedAnimalsInScene);
			Assert.True(Achieved("SAVE_ANIMALS"));

			TapHat(2, 1f);
			Assert.True(run.Until(() => State.levelComplete, 15f));
			Engine.Run(5f);
			// A quarter each for bunnies, treats (the key counted but not scored), chain and animals.
			UIManager_inGame ui = UnityEngine.Object.FindObjectOfType<UIManager_inGame>();
			Assert.Equal(25f, ui.freeAnimalsPoints);
			Assert.Equal(100f, ui.HMpoints);
			Assert.True(HostRun.Shown(WinPanel + "WS_Animals"));
			Image badge = GameObject.Find(WinPanel + "WinScreenStats/CagedAnimalsBadge/CagedAnimalsBadgeIcon").GetComponent<Image>();
			Assert.Equal("CagedUnlock", badge.sprite.name);
			Assert.Equal(new Color(1f, 1f, 1f, 1f), badge.color);
			Assert.Empty(Errors());
		}

		[Fact]
		public void ThePortalLeadsToTheSecretMiniGameAndBackToTheLevelAsItWas()
		{
			PortalTrip(() =>
			{
				// A ring master effect shown before the portal (its trigger is another level part's).
				GameObject.Find("RingMasterEvents").SendMessage("ExecuteShowHiddenDanger");
			}, () =>
			{
				// The bunny in the portal shrinks into it, the one behind shrinks back to the hat.
				GameObject portalBunny = State.portalBunny;
				GameObject other = GameObject.FindGameObjectsWithTag("Player").Single(b => b != portalBunny);
				Assert.False(other.GetComponent<Collider2D>().enabled);
				Assert.False(portalBunny.GetComponent<PlatformerBunnyMovement>().enabled);
				float distance = other.transform.position.magnitude;
				Engine.Run(0.1f);
				Assert.True(other.transform.position.magnitude < distance);
				Assert.True(GameObject.Find("PersistentLevelData").GetComponent<PersistentLevelData>().savedLevel);
			});
			Assert.Equal(new[] { "Sc_Level_14", "Scene_EmptyLoading", "Sc_MG_01", "Sc_Level_14" }, run.SceneLoads());
			Assert.True(Achieved("ENTER_PORTAL"));
			Assert.True(Achieved("STILL_ALIVE"));
			Assert.Equal(1, ObscuredPrefs.GetInt("SECRETLEVELORDER", 0));
			Assert.Equal(0, ObscuredPrefs.GetInt("secretLevel_14", -1));
			Assert.Equal(1, ObscuredPrefs.GetInt("canShowMgPopup", 0));

			// Back in the level: the counts, the treats caught, the key and the animals, the effect.
			GameState state = State;
			Assert.Equal(1, state.savedBunnies);
			Assert.Equal(3, state.TreatsCount);
			Assert.True(state.gotKey);
			Assert.Equal(1, state.AnimalsCount);
			Assert.Equal(CherryKeyStrawberry, Pickups.currentSequence);
			Assert.True(Pickups.isPUChained);
			Assert.Null(GameObject.Find("Cherry"));
			Assert.Null(GameObject.Find("Key"));
			Assert.Null(GameObject.Find("CagedAnimals"));
			Assert.True(HostRun.Shown("HiddenDanger"));
			Assert.Equal(10 - 1, UnityEngine.Object.FindObjectOfType<Spawner>().bunniesAvailable);
			Assert.Equal(1, ObscuredPrefs.GetInt("tutorial_complete_14", 0));
			Assert.False(GameObject.Find("PersistentLevelData").GetComponent<PersistentLevelData>().savedLevel);

			// The portal stands beside the goal hat (x -3.5 + 5) and lets a bunny out, which walks home.
			Assert.Equal(1.5f, GameObject.Find("Portal").transform.position.x, 3);
			Assert.True(run.Until(() => GameObject.FindGameObjectsWithTag("Player").Length == 1, 3f));
			Assert.Equal(1.5f, GameObject.FindGameObjectsWithTag("Player")[0].transform.position.x, 1);
			Assert.True(run.Until(() => State.savedBunnies == 2, 6f));
			Assert.Null(GameObject.Find("Portal"));

			run.Do("wait " + IntroTime);
			TapHat(1, 0.5f);
			Assert.True(run.Until(() => State.levelComplete, 8f));
			Assert.Equal(100f, ObscuredPrefs.GetFloat("LEVEL_SCORE_14", 0f));
			// The new mini game's notice on the win screen.
			Assert.True(run.Until(() => HostRun.Shown("Canvas_InGame/PopUpMiniGameNotice/MiniGameName1"), 8f));
			Assert.Equal(1, ObscuredPrefs.GetInt("MGPOPUPORDER", 0));
			// The buttons panel shows once: one launch counted.
			Assert.True(run.Until(() => HostRun.Shown("Panel_ShareControls"), 8f));
			run.Do("wait 8");
			Assert.Equal(1, WinScreenStats.CurrentGameLaunch);
			Assert.Empty(Errors());
		}

		[Fact]
		public void AfterTheFirstPortalTheLevelsMenuShowsTheMiniGameNotice()
		{
			PortalTrip();
			run.Do("tap Canvas_InGame/Panel_Game/Button_Pause", "tap Canvas_InGame/Panel_Pause-J/Button_Menu");
			Assert.True(run.Until(() => Application.loadedLevelName == "Scene__LevelsMenu", 5f));
			run.Do("wait 1");
			// The swipe hint (once: the flag is cleared) and the new mini game's name.
			Assert.True(HostRun.Shown("Canvas/SwipeTutorial/Panel_SwipeHint"));
			Assert.Equal(0, ObscuredPrefs.GetInt("canShowMgPopup", 1));
			Assert.True(HostRun.Shown("Canvas/MGPopUp/Panel_NewMiniGame"));
			Assert.True(HostRun.Shown("Canvas/MGPopUp/txtNewMiniGame_01"));
			Assert.Equal(1, ObscuredPrefs.GetInt("MGPOPUPORDER", 0));
			// A swipe closes the hint.
			run.Do("drag ScrollView -3 0", "wait 2");
			Assert.False(HostRun.Shown("Canvas/SwipeTutorial/Panel_SwipeHint"));
			Assert.Empty(Errors());
		}

		// ---- The rules they rest on ----

		[Fact]
		public void TheOrderRuleRightWrongRepeatedAndPastTheEnd()
		{
			Start(TreatsLevel.KeyLevel);
			PickupManager pickups = Pickups;
			Goal goal = UnityEngine.Object.FindObjectOfType<Goal>();
			pickups.RegisterPickupCaught(SequentialPickup.Type.Cherry);
			pickups.RegisterPickupCaught(SequentialPickup.Type.Key);
			Assert.False(pickups.isPUChained);
			pickups.RegisterPickupCaught(SequentialPickup.Type.Strawberry);
			Assert.True(pickups.isPUChained);
			Assert.False(pickups.isChainBroken);
			Assert.False(goal.sequenceHasFailed);
			// Catches past the sequence are counted, not judged.
			pickups.RegisterPickupCaught(SequentialPickup.Type.Cherry);
			Assert.Equal(4, State.TreatsCount);
			Assert.True(pickups.isPUChained);

			// Out of order: broken at once, and the right ones after do not mend it.
			Load(TreatsLevel.KeyLevel);
			pickups = Pickups;
			pickups.RegisterPickupCaught(SequentialPickup.Type.Key);
			Assert.True(pickups.isChainBroken);
			Assert.True(UnityEngine.Object.FindObjectOfType<Goal>().sequenceHasFailed);
			pickups.RegisterPickupCaught(SequentialPickup.Type.Cherry);
			pickups.RegisterPickupCaught(SequentialPickup.Type.Strawberry);
			Assert.True(pickups.isChainBroken);
			Assert.False(pickups.isPUChained);

			// The same treat twice breaks it too.
			Load(TreatsLevel.KeyLevel);
			pickups = Pickups;
			pickups.RegisterPickupCaught(SequentialPickup.Type.Cherry);
			pickups.RegisterPickupCaught(SequentialPickup.Type.Cherry);
			Assert.True(pickups.isChainBroken);

			// A treat outside the sequence: broken, and its catch lights nothing.
			Load(TreatsLevel.KeyLevel);
			pickups = Pickups;
			pickups.RegisterPickupCaught(SequentialPickup.Type.Lollipop);
			pickups.CatchPickup(SequentialPickup.Type.Lollipop);
			Assert.True(pickups.isChainBroken);
			Engine.Run(1f);
			Assert.Equal(1, Engine.Log.Count(l => l == "Lose Sequence"));
			Assert.Empty(Errors());
		}

		[Fact]
		public void AMissedTreatIsGradedMissingOnTheWinScreen()
		{
			Start(TreatsLevel.KeyLevel);
			PickupManager pickups = Pickups;
			pickups.RegisterPickupCaught(SequentialPickup.Type.Cherry);
			pickups.RegisterPickupCaught(SequentialPickup.Type.Strawberry);
			State.SaveBunnies(3);
			Engine.Run(5f);
			Assert.True(State.levelComplete);
			Assert.Equal("Tick", GameObject.Find(WinPanel + "WinScreenPie/WinSlice0/TickCross").GetComponent<Image>().sprite.name);
			Assert.Equal("Missing", GameObject.Find(WinPanel + "WinScreenPie/WinSlice1/TickCross").GetComponent<Image>().sprite.name);
			Assert.Equal("Cross", GameObject.Find(WinPanel + "WinScreenPie/WinSlice2/TickCross").GetComponent<Image>().sprite.name);
			Assert.Equal("2/3", Text(WinPanel + "WinScreenStats/Pickups"));
			Assert.Equal("1/3", Text(WinPanel + "WinScreenStats/OrderFollowed"));
			Assert.False(HostRun.Shown(WinPanel + "TreatsCaught/Caught_Key"));
			Assert.Empty(Errors());
		}

		[Fact]
		public void TheLevelDataRoundTripRestoresOnceInTheSameSceneOnly()
		{
			Start(TreatsLevel.PortalLevel);
			GameState state = State;
			state.savedBunnies = 2;
			state.lostBunnies = 1;
			state.gotKey = true;
			state.AnimalsCount = 1;
			state.spawnedWalls = 2;
			GameObject.Find("RingMasterEvents").GetComponent<RingMasterEvents>().hiddenDangerShown = true;
			state.SendMessage("OnTouchPortal");
			Assert.True(state.isPaused);
			PersistentLevelData data = GameObject.Find("PersistentLevelData").GetComponent<PersistentLevelData>();
			Assert.True(data.savedLevel);
			Assert.Equal("Sc_Level_14", data.lastLevelOpened);
			Assert.Equal(2, data.savedBunnies);
			Assert.Equal(1, data.lostBunnies);
			Assert.Equal(10, data.totalObjects);
			Assert.True(data.gotKey);
			Assert.True(data.freedAnimals);
			Assert.Equal(2, data.spawnedWalls);
			Assert.True(data.dangerShown);
			Assert.False(data.hatsSwitched);

			// The same scene again: restored, then the data is reset (the ring master flags too).
			Load(TreatsLevel.PortalLevel);
			state = State;
			Assert.Equal(2, state.savedBunnies);
			Assert.Equal(1, state.lostBunnies);
			Assert.Equal(2, state.spawnedWalls);
			Assert.Equal(1, state.AnimalsCount);
			Assert.Equal(10 - 3, UnityEngine.Object.FindObjectOfType<Spawner>().bunniesAvailable);
			Assert.True(HostRun.Shown("HiddenDanger"));
			Assert.True(Pickups.isComingBackFromPortal);
			Assert.True(Pickups.isPUChained);
			Assert.False(data.savedLevel);
			Assert.False(data.dangerShown);
			Assert.False(data.gotKey);

			// Once only: the next load starts the level afresh.
			Load(TreatsLevel.PortalLevel);
			Assert.Equal(0, State.savedBunnies);
			Assert.False(State.gotKey);
			Assert.False(HostRun.Shown("HiddenDanger"));
			Assert.False(Pickups.isPUChained);

			// Saved in one scene, another loaded: nothing restored there, and the data is reset.
			State.savedBunnies = 2;
			State.SendMessage("OnTouchPortal");
			Load(TreatsLevel.KeyLevel);
			Assert.Equal(0, State.savedBunnies);
			Assert.False(data.savedLevel);
			Assert.Empty(Errors());
		}

		[Fact]
		public void EverySecretLevelIsHandedOutOnceThenTheyComeAtRandom()
		{
			// Each portal level keeps the secret level it was handed; the counter goes on.
			Start(TreatsLevel.PortalLevel);
			ObscuredPrefs.SetInt("SECRETLEVELORDER", 3);
			ObscuredPrefs.SetInt("secretLevel_14", 1);
			Load(TreatsLevel.PortalLevel);
			Portal portal = UnityEngine.Object.FindObjectOfType<Portal>();
			Assert.Equal(1, portal.currentSecretLevelOrder);
			Assert.False(portal.isRandomLevel);

			ObscuredPrefs.SetInt("secretLevel_14", -1);
			Load(TreatsLevel.PortalLevel);
			portal = UnityEngine.Object.FindObjectOfType<Portal>();
			Assert.Equal(3, portal.currentSecretLevelOrder);
			Assert.False(portal.isRandomLevel);

			// All handed out: random from the whole list (a list of one does not hang).
			ObscuredPrefs.SetInt("SECRETLEVELORDER", TreatsLevel.SecretLevels);
			Load(TreatsLevel.PortalLevel);
			Assert.True(UnityEngine.Object.FindObjectOfType<Portal>().isRandomLevel);
			Assert.Equal(0, AdvancedRandom.Range(0, 1));
			Assert.Equal(0, AdvancedRandom.Range(0, 1));
		}
	}
}
