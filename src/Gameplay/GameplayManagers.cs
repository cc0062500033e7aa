/*
 * Per-run trackers, each reset by OnPhysicsStart and updated by AfterPhysicsTick, deriving
 * velocity, game time, scores, one-time king messages and attach order from the katamari and the
 * collected props. OnPhysicsStart must come first: AttachOrderManager's lastCounts is null until
 * then.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PMod.Gameplay
{
    public class SpawnState
    {
        public float diameterCm;
        public Vector3 position;
    }

    public class PhysicsManager
    {
        public Vector3 lastVelocity;
        private Vector3 lastPosition;

        public void OnPhysicsStart()
        {
            lastPosition = PModUtil.KatamariPosition();
            lastVelocity = new Vector3();
        }

        public void AfterPhysicsTick()
        {
            Vector3 position = PModUtil.KatamariPosition();
            // Displacement over one tick, not per second: moving from x = 0 to x = 1 gives (1, 0,
            // 0).
            lastVelocity = position - lastPosition;
            lastPosition = position;
        }
    }

    public class GameTimeManager
    {
        private int ticks;

        public void OnPhysicsStart() { ticks = 0; }
        public void AfterPhysicsTick() { ticks++; }
        public Score.GameTime CurrentGameTime() { return new Score.GameTime() { igtFrames = ticks }; }
    }

    public class ScoreManager
    {
        public Score.TimeScore time;
        public Score.SizeScore size;
        public Score.CountScore maxObjCount;
        public Score.CountScore minObjCount;
        public Score.CountScore maxObjTypes;
        public Score.CountScore minObjTypes;

        /// <summary>
        /// A snapshot at start, so no score is null before the first tick.
        /// </summary>
        public void OnPhysicsStart() { AfterPhysicsTick(); }

        public void AfterPhysicsTick()
        {
            PModGameplay gameplay = PModGameplay.Instance;
            int count = gameplay.AttachedObjectCount(), types = gameplay.AttachedObjectTypeCount();
            time = new Score.TimeScore() { igtFrames = gameplay.CurrentGameTime().igtFrames };
            size = new Score.SizeScore() { diameterCm = gameplay.CurrentDiameterCm() };
            maxObjCount = Count(count, true);
            // Max and min share the count and differ only in moreWins, so they rank runs in
            // opposite directions.
            minObjCount = Count(count, false);
            maxObjTypes = Count(types, true);
            minObjTypes = Count(types, false);
        }

        private static Score.CountScore Count(int count, bool moreWins) { return new Score.CountScore() { count = count, moreWins = moreWins }; }
    }

    public class King1stMsgManager
    {
        private HashSet<DefineEnum.GAMEMSG_1ST> triggered = new HashSet<DefineEnum.GAMEMSG_1ST>();

        public void OnPhysicsStart() { triggered.Clear(); }
        /// <summary>
        /// HashSet.Add is false for a message already present, so each message gets true once until
        /// the next OnPhysicsStart.
        /// </summary>
        public bool TryTriggerKing1stMessage(DefineEnum.GAMEMSG_1ST msg) { return triggered.Add(msg); }
    }

    // Infers the attach order from the growth of the collected props between ticks.
    public class AttachOrderManager
    {
        private List<int> order = new List<int>();
        private Dictionary<int, int> lastCounts;

        public void OnPhysicsStart()
        {
            order.Clear();
            // Counts present at start form the baseline, so props collected before the run never
            // enter the order.
            lastCounts = CurrentCounts();
        }

        public void AfterPhysicsTick()
        {
            Dictionary<int, int> counts = CurrentCounts();
            foreach (var pair in counts)
            {
                lastCounts.TryGetValue(pair.Key, out int last);
                // One entry per unit of growth: a type going from 1 to 3 is appended twice; an
                // unchanged or shrinking count adds nothing.
                for (int i = last; i < pair.Value; i++) { order.Add(pair.Key); }
            }
            lastCounts = counts;
        }

        public List<int> GetAttachedObjectOrder() { return order; }

        private static Dictionary<int, int> CurrentCounts()
        {
            Dictionary<int, int> d = PModGameplay.Instance.AttachedObjectsByType();
            // A copy, so lastCounts keeps this tick's numbers even if the returned dictionary is
            // changed in place; null becomes empty.
            return d == null ? new Dictionary<int, int>() : new Dictionary<int, int>(d);
        }
    }
}
