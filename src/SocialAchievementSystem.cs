/*
 * Keeps one persistent instance that signs the player in through Unity's Social API and reports
 * achievements to it. Each Unlock or Update method passes one Android/iOS ID pair to
 * ReportAchievement, which picks the ID for the running platform and reports it as complete.
 * UpdateOverAllGameScoreAchievemnts derives a global percent from stored level scores and hands it
 * to the four percent checks, which report only the thresholds reached. The static instance is the
 * only state shared between copies; the rest is fixed ID strings.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Holds each achievement's ID for Android and for iOS, signs the player in for the start menu, and
/// reports each achievement whose method is sent to it by name.
/// </summary>
public class SocialAchievementSystem : MonoBehaviour {

    public SocialLeaderboardSystem mySocialLeaderboardSystem;
    /// <summary>
    /// Set by the first Awake and never cleared, so it decides which copy survives for the whole
    /// run.
    /// </summary>
    private static SocialAchievementSystem instance = null;

    /// <summary>
    /// Android IDs, used on every platform except iPhone builds; each pairs with the iOS field of
    /// the same achievement below.
    /// </summary>
    private string androidFinishCircusWorldAchievementID = "ANDROID_ACHIEVEMENT_ID_FINISH_CIRCUS_WORLD";
    private string androidFinishCityWorldAchievementID = "ANDROID_ACHIEVEMENT_ID_FINISH_CITY_WORLD";
    private string androidFinishForestWorldAchievementID = "ANDROID_ACHIEVEMENT_ID_FINISH_FOREST_WORLD";
    private string androidFinishHappyFarmWorldAchievementID = "ANDROID_ACHIEVEMENT_ID_FINISH_HAPPY_FARM_WORLD";
    private string androidFinishTheGameAchievementID = "ANDROID_ACHIEVEMENT_ID_FINISH_THE_GAME";

    /// <summary>
    /// Percent IDs, reported when the global score reaches 25, 50, 75 or 100.
    /// </summary>
    private string androidFinishGlobal25PercentAchievementID = "ANDROID_ACHIEVEMENT_ID_FINISH_25_PERCENT";
    private string androidFinishGlobal50PercentAchievementID = "ANDROID_ACHIEVEMENT_ID_FINISH_50_PERCENT";
    private string androidFinishGlobal75PercentAchievementID = "ANDROID_ACHIEVEMENT_ID_FINISH_75_PERCENT";
    private string androidFinishGlobal100PercentAchievementID = "ANDROID_ACHIEVEMENT_ID_FINISH_100_PERCENT";

    private string androidBossLevel01AchievementID = "ANDROID_ACHIEVEMENT_ID_BOSS_01";
    private string androidBossLevel02AchievementID = "ANDROID_ACHIEVEMENT_ID_BOSS_02";
    private string androidBossLevel03AchievementID = "ANDROID_ACHIEVEMENT_ID_BOSS_03";
    private string androidBossLevel04AchievementID = "ANDROID_ACHIEVEMENT_ID_BOSS_04";

    private string androidSaveAnimalsAchievementID = "ANDROID_ACHIEVEMENT_ID_SAVE_ANIMALS";
    private string androidEnterPortalAchievementID = "ANDROID_ACHIEVEMENT_ID_ENTER_PORTAL";
    private string androidGetElectrocutedAchievementID = "ANDROID_ACHIEVEMENT_ID_ELECTROCUTED";
    private string androidHitHedgehogAchievementID = "ANDROID_ACHIEVEMENT_ID_HIT_HEDGEHOG";

    private string androidRMEventAchievementID = "ANDROID_ACHIEVEMENT_ID_RM_EVENT";
    private string androidPlayMGAchievementID = "ANDROID_ACHIEVEMENT_ID_PLAY_MINIGAME";
    private string androidShareGameAchievementID = "ANDROID_ACHIEVEMENT_ID_SHARE_GAME";
    private string androidShareScoreAchievementID = "ANDROID_ACHIEVEMENT_ID_SHARE_SCORE";
    
    private string androidBreakingBadAchievementID = "ANDROID_ACHIEVEMENT_ID_BREAKING_BAD";
    private string androidKeybladeMasterAchievementID = "ANDROID_ACHIEVEMENT_ID_KEYBLADE_MASTER";
    /// <summary>
    /// Reported by UpdateThinkingWithPortalsAchievement, the only method that uses this pair.
    /// </summary>
    private string androidStillAliveAchievementID = "ANDROID_ACHIEVEMENT_ID_STILL_ALIVE";
    private string androidNotSoInfamousAchievementID = "ANDROID_ACHIEVEMENT_ID_NOT_SO_INFAMOUS";
    
    /// <summary>
    /// iOS IDs, which ReportAchievement chooses only when the platform is IPhonePlayer.
    /// </summary>
    private string iosFinishCircusWorldAchievementID = "a_world01";
    private string iosFinishCityWorldAchievementID = "a_world02";
    private string iosFinishForestWorldAchievementID = "a_world03";
    private string iosFinishHappyFarmWorldAchievementID = "a_world04";
    private string iosFinishTheGameAchievementID = "a_finishgame";

    private string iosFinishGlobal25PercentAchievementID = "a_finish25";
    private string iosFinishGlobal50PercentAchievementID = "a_finish50";
    private string iosFinishGlobal75PercentAchievementID = "a_finish75";
    private string iosFinishGlobal100PercentAchievementID = "a_finish100";

    private string iosBossLevel01AchievementID = "a_boss01";
    private string iosBossLevel02AchievementID = "a_boss02";
    private string iosBossLevel03AchievementID = "a_boss03";
    private string iosBossLevel04AchievementID = "a_boss04";

    private string iosSaveAnimalsAchievementID = "a_saveanimals";
    private string iosEnterPortalAchievementID = "a_enterportal";
    private string iosGetElectrocutedAchievementID = "a_electrocuted";
    private string iosHitHedgehogAchievementID = "a_hithedgehog";

    private string iosRMEventAchievementID = "a_rmevent";
    private string iosPlayMGAchievementID = "a_minigame";
    private string iosShareGameAchievementID = "a_socialshare";
    private string iosShareScoreAchievementID = "a_sharescore";

    private string iosBreakingBadAchievementID = "a_breakingbad";
    private string iosKeybladeMasterAchievementID = "a_keyblademaster";
    private string iosStillAliveAchievementID = "a_stillalive";
    private string iosNotSoInfamousAchievementID = "a_notsoinfamous";

    void Awake() {
        //if the instance hasnt been set yet, then set it, and dont destroy it when we load a new scene
        if (instance == null) {
            instance = this;
            // DontDestroyOnLoad carries this object into later scenes, where a copy's Awake finds
            // instance set and removes itself.
            DontDestroyOnLoad(gameObject);
        }
        //if there already is an instance of this class, delete any other instance.
        else
            Destroy(this);
    }

    void Start () {
    }

    void ShowAchievements(){
    }

    /// <summary>
    /// GameIntro is called back (FinishedLoggingIn, by message) whether the sign-in worked or not, so
    /// the menu never stays locked.
    /// </summary>
    public void StartMenuLgin(GameIntro gameIntro) {
        // The callback receives the sign-in result, but only logs it; nothing here stores the
        // result or makes later reports wait on it.
        Social.localUser.Authenticate((bool success) => {
            Debug.Log("Social login: " + success);
            // SendMessage looks up FinishedLoggingIn by name on the GameIntro's GameObject, and by
            // default logs an error if no component there has it.
            gameIntro.SendMessage("FinishedLoggingIn");
        });
    }

    /// <summary>
    /// Reports the achievement as fully done, with the iOS ID on an iPhone and the Android ID elsewhere.
    /// </summary>
    void ReportAchievement(string androidID, string iosID) {
        // IPhonePlayer covers all iOS device builds, so iPads get the iOS ID too, while the Editor
        // and Android get the Android one.
        string id = Application.platform == RuntimePlatform.IPhonePlayer ? iosID : androidID;
        // 100.0 marks the achievement fully complete; the callback only logs success, so a failed
        // report is not retried here.
        Social.ReportProgress(id, 100.0, (bool success) => {
            Debug.Log("Achievement " + id + " reported: " + success);
        });
    }

    /// <summary>
    /// The global game score as LevelsMenuScores shows it: the stored scores (0 to 100) of the four
    /// worlds' levels, indices 1 to their total size, averaged. Each percent achievement checks it.
    /// </summary>
    private void UpdateOverAllGameScoreAchievemnts() {
        // Reads level key names from the first LevelPlayerPrefsStrings found in the scene. Its
        // array is indexed by level number, so it needs at least amountOfLevels + 1 entries, and
        // index 0 is never read.
        LevelPlayerPrefsStrings levelStrings = FindObjectOfType(typeof(LevelPlayerPrefsStrings)) as LevelPlayerPrefsStrings;
        int amountOfLevels = 0;
        // Counts worlds 0 to 3, so levels of any later world add nothing to the average.
        for (int world = 0; world < 4; world++) {
            amountOfLevels += WorldLevelManager.WhatsWorldLevelSize(world);
        }
        float totalScore = 0;
        for (int i = 1; i <= amountOfLevels; i++) {
            totalScore += ObscuredPrefs.GetFloat(levelStrings.playerPrefsLevelStrings[i]);
        }
        // FloorToInt rounds down: 40 levels scoring 2050 in total give 51.25 and so 51, which
        // passes only the 25 and 50 checks; an average of 99.9 gives 99 and misses 100.
        int score = Mathf.FloorToInt(totalScore / amountOfLevels);
        // All four checks run on each call, so thresholds already reached are reported again every
        // time.
        UnlockFinishGlobal25PercentAchievement(score);
        UnlockFinishGlobal50PercentAchievement(score);
        UnlockFinishGlobal75PercentAchievement(score);
        UnlockFinishGlobal100PercentAchievement(score);
    }
    
    /// <summary>
    /// The world, game and boss methods below report without any condition; the caller decides when
    /// each is earned.
    /// </summary>
    private void UnlockFinishCircusWorldAchievement() {
        ReportAchievement(androidFinishCircusWorldAchievementID, iosFinishCircusWorldAchievementID);
    }

    private void UnlockFinishCityWorldAchievement() {
        ReportAchievement(androidFinishCityWorldAchievementID, iosFinishCityWorldAchievementID);
    }
    
    private void UnlockFinishForestWorldAchievement() {
        ReportAchievement(androidFinishForestWorldAchievementID, iosFinishForestWorldAchievementID);
    }
    
    private void UnlockFinishHappyFarmWorldAchievement() {
        ReportAchievement(androidFinishHappyFarmWorldAchievementID, iosFinishHappyFarmWorldAchievementID);
    }

    private void UnlockFinishTheGameWorldAchievement() {
        ReportAchievement(androidFinishTheGameAchievementID, iosFinishTheGameAchievementID);
    }

    // score is the global game score in percent.
    private void UnlockFinishGlobal25PercentAchievement( int score ) {
        // The test is >=, so a score of exactly 25 reports; below it nothing is sent.
        if (score >= 25) ReportAchievement(androidFinishGlobal25PercentAchievementID, iosFinishGlobal25PercentAchievementID);
    }
    
    private void UnlockFinishGlobal50PercentAchievement( int score ) {
        if (score >= 50) ReportAchievement(androidFinishGlobal50PercentAchievementID, iosFinishGlobal50PercentAchievementID);
    }
    
    private void UnlockFinishGlobal75PercentAchievement( int score ) {
        if (score >= 75) ReportAchievement(androidFinishGlobal75PercentAchievementID, iosFinishGlobal75PercentAchievementID);
    }
    
    private void UnlockFinishGlobal100PercentAchievement( int score ) {
        // Only a floored average of 100 or more passes.
        if (score >= 100) ReportAchievement(androidFinishGlobal100PercentAchievementID, iosFinishGlobal100PercentAchievementID);
    }
    
    /// <summary>
    /// Boss IDs 01 to 04 map one to one onto these four methods.
    /// </summary>
    private void UnlockFinishBossLevel01Achievement(){
        ReportAchievement(androidBossLevel01AchievementID, iosBossLevel01AchievementID);
    }
    
    private void UnlockFinishBossLevel02Achievement(){
        ReportAchievement(androidBossLevel02AchievementID, iosBossLevel02AchievementID);
    }
    
    private void UnlockFinishBossLevel03Achievement(){
        ReportAchievement(androidBossLevel03AchievementID, iosBossLevel03AchievementID);
    }
    
    private void UnlockFinishBossLevel04Achievement(){
        ReportAchievement(androidBossLevel04AchievementID, iosBossLevel04AchievementID);
    }
    
    /// <summary>
    /// Private and not called inside the class, so it is reached by message name; renaming it
    /// changes the name a sender must use.
    /// </summary>
    private void UnlockSaveAnimalsAchievement()
    {
        ReportAchievement(androidSaveAnimalsAchievementID, iosSaveAnimalsAchievementID);
    }
    
    private void UnlockEnterPortalAchievement()
    {
        ReportAchievement(androidEnterPortalAchievementID, iosEnterPortalAchievementID);
    }
    
    private void UnlockGettingElectrocutedAchievement()
    {
        ReportAchievement(androidGetElectrocutedAchievementID, iosGetElectrocutedAchievementID);
    }
    
    private void UnlockGetHitHedgehogAchievement()
    {
        ReportAchievement(androidHitHedgehogAchievementID, iosHitHedgehogAchievementID);
    }
    
    private void UnlockGetRMEventAchievement()
    {
        ReportAchievement(androidRMEventAchievementID, iosRMEventAchievementID);
    }
    
    private void UnlockPlayMGAchievement()
    {
        ReportAchievement(androidPlayMGAchievementID, iosPlayMGAchievementID);
    }
    
    private void UnlockShareGameAchievement()
    {
        ReportAchievement(androidShareGameAchievementID, iosShareGameAchievementID);
    }
    
    private void UnlockShareScoreAchievement()
    {
        ReportAchievement(androidShareScoreAchievementID, iosShareScoreAchievementID);
    }
    
    // The Update methods are sent with no argument; the default lets SendMessage reach them.
    private void UpdateBreakingBadAchievement(int score = 0)
    {
        // The score parameter is ignored; each Update method reports full completion on every
        // call.
        ReportAchievement(androidBreakingBadAchievementID, iosBreakingBadAchievementID);
    }
    
    private void UpdateKeybladeMasterAchievement(int score = 0)
    {
        ReportAchievement(androidKeybladeMasterAchievementID, iosKeybladeMasterAchievementID);
    }
    
    // Thinking with portals has no ID of its own; it reports the Still Alive one (both name the game Portal).
    private void UpdateThinkingWithPortalsAchievement(int score = 0)
    {
        ReportAchievement(androidStillAliveAchievementID, iosStillAliveAchievementID);
    }
    
    private void UpdateNotSoInfamousAchievement(int score = 0)
    {
        // Each call sends a fresh report; this class keeps no record of achievements already sent.
        ReportAchievement(androidNotSoInfamousAchievementID, iosNotSoInfamousAchievementID);
    }

}
