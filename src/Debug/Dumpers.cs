/*
 * Two debug loggers that read PModGameplay.Instance at call time: one writes a single placement
 * line with mission, area, diameter and katamari position, the other one line per attached type
 * and then the attach order.
 */
using PMod.Gameplay;
using System.Collections.Generic;

namespace PMod.Debug
{
    // Logs the katamari's placement as a SpawnState would hold it.
    class PlacementDumper : SingletonMonoBehaviour<PlacementDumper>
    {
        public void LogPlacementData()
        {
            PModGameplay gameplay = PModGameplay.Instance;
            DebugUtil.DebugLog($"placement: mission={gameplay.ActiveMission()} area={GlobalWork.Instance.playArea} diameterCm={gameplay.CurrentDiameterCm()} position={PModUtil.KatamariPosition()}");
        }
    }

    // Logs the objects attached this run.
    class ObjectDataDumper : SingletonMonoBehaviour<ObjectDataDumper>
    {
        public void Dump()
        {
            PModGameplay gameplay = PModGameplay.Instance;
            // A null dictionary logs no type lines, but the order line below is still written.
            foreach (var pair in gameplay.AttachedObjectsByType() ?? new Dictionary<int, int>()) { DebugUtil.DebugLog($"type {pair.Key}: {pair.Value}"); }
            DebugUtil.DebugLog("attach order: " + string.Join(", ", gameplay.AttachedObjectOrder()));
        }
    }
}
