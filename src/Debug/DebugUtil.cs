/*
 * Logging helpers that prefix each message with "[PMod] " before Unity's log; the two dumps write
 * one line per existing GameObject name and one per mission prop with its type, name and position.
 */
using UnityEngine;

namespace PMod.Debug
{
    static class DebugUtil
    {
        public static void DebugLog(string message) { UnityEngine.Debug.Log("[PMod] " + message); }

        public static void LogAllGameObjectNames()
        {
            foreach (GameObject o in Object.FindObjectsOfType<GameObject>()) { DebugLog(o.name); }
        }
    }

    static class PropDumper
    {
        public static void DumpMissionProps()
        {
            foreach (Prop p in GlobalWork.Instance.listProp) { DebugUtil.DebugLog($"prop {p.u16MonoNameIdx} {p.name} {p.transform.position}"); }
        }
    }
}
