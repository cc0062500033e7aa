/*
 * Runs a gameplay session for the mod. A start, tick and stop sequence fans out to a set of
 * per-singleton managers and to a RunState, and each phase ends by emitting an event on the bus,
 * so listeners see state that has already been updated. StartPhysics must run before TickPhysics
 * or TimerText, because it creates the RunState they dereference. The remaining members read the
 * shared GlobalWork data, the active category and the save file's mod options to answer questions
 * about the run, its score and its display settings.
 */
using PMod.Overworld;
using PMod.Save;
using PMod.Stats;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PMod.Gameplay
{
    public class PModGameplay : SingletonMonoBehaviour<PModGameplay>
    {
        public enum VERSION { v0_1, v0_2_0, v0_2_1, v0_3_0, v0_4_0 };
        /// <summary>
        /// The newest member of VERSION, taken as the current mod version.
        /// </summary>
        public const VERSION version = VERSION.v0_4_0;

        private GlobalManager gMan = GlobalManager.Instance;
        private GlobalWork gWork = GlobalWork.Instance;
        private EventBus eventBus = EventBus.Instance;
        private XmlSaveFile saveFile = XmlSaveFile.Instance;
        private PModOverworld overworld = PModOverworld.Instance;
        private ILStatsManager ilStatsManager = ILStatsManager.Instance;
        private ObjectCountsSave objectCountsSave = ObjectCountsSave.Instance;

        /// <summary>
        /// Created once with this singleton and reused across runs. All five get OnPhysicsStart,
        /// but King1stMsgManager is left out of the per-tick calls.
        /// </summary>
        private PhysicsManager physicsManager = new PhysicsManager();
        private GameTimeManager gameTimeManager = new GameTimeManager();
        private ScoreManager scoreManager = new ScoreManager();
        private King1stMsgManager king1stMsgManager = new King1stMsgManager();
        private AttachOrderManager attachOrderManager = new AttachOrderManager();

        /// <summary>
        /// Stays null until the first StartPhysics; each later start replaces it with a fresh
        /// RunState for the active category.
        /// </summary>
        private RunState runState = null;

        public bool infiniteRemainingTime = false;
        public bool isPaused = false;

        public void InjectSpawnState()
        {
            // Fixed spawn values: an 18 cm diameter at a set position.
            SpawnState s = new SpawnState()
            {
                diameterCm = 18f,
                position = new Vector3(-4.18f, 0f, -2f),
            };

            // Inject diameter
            float deltaD = s.diameterCm - gWork.f32StartDiameter;
            // Only grows the katamari. A start diameter of 10 adds 8, while a start diameter of 18
            // or more leaves it unchanged.
            if (deltaD > 0f) { SimulationNativeMethods.AddKatamariRadius(0, deltaD); }

            // Inject position
            Vector3 pos = s.position;
            SimulationNativeMethods.SetKatamariTranslation(0, pos.x, pos.y, pos.z);

            // Inject area
            int areaIdx = PModUtil.LoadingAreaFromDiameter(gWork.playMission, s.diameterCm);
            // Each pass calls SetNextArea and then loads placements for gWork.playArea. The loop
            // stops once playArea reaches the area that the 18 cm diameter maps to, and does
            // nothing if the current area is already at or past it.
            while(gWork.playArea < areaIdx)
            {
                gMan.SetNextArea();
                SimulationNativeMethods.MonoInitUnityPlacements(gWork.playArea);
            }
        }

        public void StartPhysics()
        {
            physicsManager.OnPhysicsStart();
            gameTimeManager.OnPhysicsStart();
            scoreManager.OnPhysicsStart();
            king1stMsgManager.OnPhysicsStart();
            attachOrderManager.OnPhysicsStart();

            // Created after the managers have started, so the category it builds sees their fresh
            // state.
            runState = new RunState(overworld.ActiveCategoryTag());

            eventBus.Emit(VOID_EVENT.GAME_PHYSICS_START);
        }

        public void TickPhysics()
        {
            physicsManager.AfterPhysicsTick();
            gameTimeManager.AfterPhysicsTick();
            scoreManager.AfterPhysicsTick();
            // Runs after the game time and score managers, so a disqualification time recorded
            // this tick reads the already-updated game time.
            runState.AfterPhysicsTick();
            attachOrderManager.AfterPhysicsTick();

            eventBus.Emit(VOID_EVENT.GAME_PHYSICS_TICK);
        }

        public void StopPhysics()
        {
            // AttachedObjectsByType may return null when no collection data exists.
            objectCountsSave.AddCounts(AttachedObjectsByType());
            eventBus.Emit(VOID_EVENT.GAME_PHYSICS_STOP);
        }

        public void PauseGame(PauseMenu pauseMenu)
        {
            // The flag is set before the event fires, so pause listeners already see isPaused as
            // true.
            isPaused = true;
            eventBus.Emit(PAUSE_MENU_EVENT.GAME_PAUSED, pauseMenu);
            gWork.player[0].OnPause();
        }

        public void UnpauseGame()
        {
            isPaused = false;
            eventBus.Emit(VOID_EVENT.GAME_UNPAUSED);
            gWork.player[0].OnUnpause();
        }

        // Gameplay info getters ==============================================================

        public DefineEnum.GAMEINFO_MIS ActiveMission() { return gWork.playMission; }

        public DefineEnum.GI_GAMETYPE ActiveMissionGameType() { return gWork.u8GameType; }

        public DefineEnum.GI_GAMETYPE ActiveCategoryGameType() // defaults to mission gametype
        {
            // A null game type from the category means no override, so the mission's own game type
            // is used.
            return ActiveCategory().GetGameType() ?? ActiveMissionGameType();
        }

        public Category.CATEGORY_TAG ActiveCategoryTag() { return overworld.ActiveCategoryTag(); }

        public Category.AbstractCategory ActiveCategory() {
            return Category.CategoryHelper.GetCategoryInstance(ActiveCategoryTag());
        }

        public RunID ActiveRunID() { return overworld.ActiveRunID(); }

        public float CurrentDiameterCm() { return gWork.katamariDiameter[0]; }

        public float CurrentClearDiameterCm() { return gWork.f32ClearDiameter; }

        public Vector3 CurrentObservedVelocity() { return physicsManager.lastVelocity; }

        public RunState CurrentRunState() { return runState; }

        public Score.GameTime CurrentGameTime() { return gameTimeManager.CurrentGameTime(); }

        public Score.TimeScore CurrentTimeScore() { return scoreManager.time; }
        public Score.SizeScore CurrentSizeScore() { return scoreManager.size; }
        public Score.CountScore CurrentMaxObjectsScore() { return scoreManager.maxObjCount; }
        public Score.CountScore CurrentMinObjectsScore() { return scoreManager.minObjCount; }
        public Score.CountScore CurrentMaxTypesScore() { return scoreManager.maxObjTypes; }
        public Score.CountScore CurrentMinTypesScore() { return scoreManager.minObjTypes; }

        public Score.AbstractScore ActiveCategoryScore() { return ActiveCategory().GetScore(); }

        public Score.AbstractScore OverwrittenPBScore() { return ilStatsManager.GetOverwrittenPbScore(); }

        public Dictionary<int, int> AttachedObjectsByType()
        {
            // Returns null when the collected-props table is missing; index 0 selects the first
            // entry, the same player index used elsewhere in this class.
            return gWork.dicCollectedProps?[0];
        }

        public List<int> AttachedObjectOrder()
        {
            return attachOrderManager.GetAttachedObjectOrder();
        }

        public int AttachedObjectCount()
        {
            Dictionary<int, int> d = AttachedObjectsByType();
            if (d == null) { return 0; }
            else
            {
                int count = 0;
                // Key 0 is left out of the total. For {0:3, 5:2, 7:1} the count is 3.
                foreach (var pair in d) { if (pair.Key != 0) { count += pair.Value; } }
                return count;
            }
        }

        public int AttachedObjectTypeCount()
        {
            Dictionary<int, int> d = AttachedObjectsByType();
            if (d == null) { return 0; }
            else
            {
                int count = 0;
                // Unlike AttachedObjectCount, this counts any key with a positive value, key 0
                // included, so {0:3, 5:2, 7:1} gives 3 types.
                foreach (var pair in d) { if (pair.Value > 0) { count++; } }
                return count;
            }
        }

        public List<int> AttachedObjectTypes()
        {
            Dictionary<int, int> d = AttachedObjectsByType();
            // Callers get null rather than an empty list when no data exists.
            if (d == null) { return null; }
            else
            {
                List<int> list = new List<int>();
                foreach (var pair in d)
                {
                    if (pair.Value > 0)
                    {
                        list.Add(pair.Key);
                    }
                }
                return list;
            }
        }

        public bool HasObjectTypeAttached(int u16MonoNameIdx)
        {
            Dictionary<int, int> d = gWork.dicCollectedProps?[0];
            // The short-circuit checks keep the indexer from throwing on a missing key.
            return d != null && d.ContainsKey(u16MonoNameIdx) && d[u16MonoNameIdx] > 0;
        }

        public int AttachedThemeObjectCount() { return gWork.u16CatchCountB; }

        public int ThemeObjectGoal()
        {
            var m = PModConstants.themeObjectGoals;
            var k = ActiveMission();
            // Missions with no entry in the goals table get a goal of 0.
            return m.ContainsKey(k) ? m[k] : 0;
        }

        public bool AttachedClearObject() { return gWork.isGetClearMono; }

        public bool StartedBoost() { return gWork.player[0].oujiState[5] > 0; }

        public int? HudCounterValue()
        {
            return ActiveCategory().GetHudCounterValue();
        }

        // Options, settings ==============================================================

        public TIMER_FORMAT_TAG TimerFormat() { return saveFile.saveData.modOptions.timerFormat; }

        public bool ShouldShowInGameSplits() { return saveFile.saveData.modOptions.showInGameSplits; }

        public bool ShouldAnimate60SecondCountdown()
        {
            // The countdown animates only with the SS timer format and in-game splits turned off.
            return TimerFormat() == TIMER_FORMAT_TAG.SS && !ShouldShowInGameSplits();
        }

        public bool ShouldShowClock(DefineEnum.GAMEINFO_MIS mission)
        {
            return !PModConstants.missionsWithoutClock.Contains(mission);
        }

        public bool ShouldShowTimer(DefineEnum.GAMEINFO_MIS mission)
        {
            // Any format other than SS always shows the timer; SS shows it only on missions that
            // have a clock.
            return TimerFormat() != TIMER_FORMAT_TAG.SS || ShouldShowClock(mission);
        }

        public bool ShouldSpawnCousins()
        {
            // A non-null category override wins over the player's cousin-spawn option.
            return ActiveCategory().OverrideCousinSpawn() ?? saveFile.saveData.modOptions.spawnCousins;
        }

        public bool ShouldSpawnPresents() { return saveFile.saveData.modOptions.spawnPresents; }

        public DefineEnum.BGM_M? CurrentBgmIndex()
        {
            int optionsIndex = saveFile.saveData.modOptions.bgm;
            // A non-negative option is cast straight to a BGM index, and -2 picks a random
            // gameplay track. Any other negative value returns null.
            if (optionsIndex >= 0) { return (DefineEnum.BGM_M)optionsIndex; }
            else if (optionsIndex == -2) { return PModAudio.RandomGameplayBgm(); }
            return null;
        }

        // Messaging ==============================================================

        public string TimerText()
        {
            TIMER_FORMAT_TAG format = TimerFormat();
            string text = PModStrings.ConvertFramesToString(CurrentGameTime().igtFrames, format);
            // A disqualified run shows its timer in red; this needs runState, so it fails before
            // the first StartPhysics.
            if (CurrentRunState().dq) { text = PModStrings.AddColor("red", text); }
            return text;
        }

        public bool TryTriggerKing1stMessage(DefineEnum.GAMEMSG_1ST msg)
        {
            return king1stMsgManager.TryTriggerKing1stMessage(msg);
        }

        // Game transitions ====================================================

        public bool ShouldSkipResultsScene() { return true; }

        public void FastGameplayExit()
        {
            // Message display is force-ended before the run is recorded and the scene changes.
            gWork.manGame.sMsgSys.gYm_MessageForceEnd();
            bool recordCompleted = RecordCurrentRun();
            string nextScene = "UI_MainMenu";
            // A recorded run goes to the game-break scene with isStarDust cleared; otherwise the
            // player returns to the main menu.
            if (recordCompleted) {
                GameBreak.isStarDust = false;
                nextScene = "UI_GameBreak";
            }
            UnityEngine.SceneManagement.SceneManager.LoadScene(nextScene);
        }

        public bool RecordCurrentRun()
        {
            return ilStatsManager.RecordCurrentRun();
        }
    }

    /// <summary>
    /// Tracks disqualification, completion and best score for one run, updated once per physics
    /// tick by its category's checks.
    /// </summary>
    public class RunState
    {
        // Injected class instances ==============================================================
        private PModGameplay gameplay = PModGameplay.Instance;

        // Properties ==============================================================

        public PMod.Category.AbstractCategory category;

        public bool dq = false;
        public bool completed = false;
        public PMod.Score.GameTime dqTime = null;
        public PMod.Score.AbstractScore score = null;

        // Public methods ==============================================================

        public RunState(PMod.Category.CATEGORY_TAG categoryTag)
        {
            // Resolves the category from its tag once, so a category change mid-run does not
            // affect this run.
            category = PMod.Category.CategoryHelper.GetCategoryInstance(categoryTag);
        }

        public void AfterPhysicsTick()
        {
            // Validity is checked before completion, so a tick that both fails validity and first
            // completes still disqualifies the run.
            UpdateValidity(category.CheckValidity());
            UpdateCompleted(category.CheckCompleted());
            if (completed) { UpdateScore(category.GetScore()); }
        }

        // run currently completed and never disqualified
        public bool IsValidCompletion()
        {
            return completed && !dq;
        }

        // Private methods ==============================================================

        private void UpdateValidity(bool nextValidity)
        {
            // Disqualification happens at most once and only before completion; dqTime keeps the
            // game time of the first failed check.
            if (!dq && !nextValidity && !completed)
            {
                dq = true;
                dqTime = gameplay.CurrentGameTime();
            }
        }

        private void UpdateCompleted(bool nextCompleted)
        {
            if (nextCompleted && !completed) { completed = true; }
            // Completion is sticky unless the category re-enforces it, in which case a failed
            // completion check clears it again.
            if (category.ReEnforceCompletion() && completed && !nextCompleted) { completed = false; }
        }

        // Keeps the best score seen while the run is completed.
        private void UpdateScore(PMod.Score.AbstractScore nextScore)
        {
            if (nextScore == null) { return; }
            // The score is replaced only when the stored one compares lower. For example, with a
            // stored score below the next one, the next one becomes the stored score, while an
            // equal or lower next score is ignored.
            if (score == null || score.CompareTo(nextScore) < 0) { score = nextScore; }
        }
    }
}
