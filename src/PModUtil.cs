/*
 * Shared per-mission tables and small conversions: diameter to loaded area, simulation output to
 * katamari position, frames to timer text, text to a colour tag, and a random gameplay track.
 */
using PMod.Save;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using MIS = DefineEnum.GAMEINFO_MIS;

namespace PMod
{
    public static class PModConstants
    {
        public static readonly Dictionary<MIS, int> themeObjectGoals = new Dictionary<MIS, int>() { { MIS.CANCER, 100 } };

        public static readonly MIS[] missionsWithoutClock = { MIS.ETERNAL1 };

        // Diameters (cm) at which each mission loads its next area.
        public static readonly Dictionary<MIS, float[]> areaLoadingDiameters = new Dictionary<MIS, float[]>()
        {
            { MIS.MAS1, new float[] { 12f, 16f, 50f } },
            { MIS.MAS2, new float[] { 30f, 100f } },
        };
    }

    public static class PModUtil
    {
        public static int LoadingAreaFromDiameter(MIS mission, float diameterCm)
        {
            float[] d;
            // Counts the thresholds reached: MAS1 at 16 cm gives 2 (12 and 16 both reached), under
            // 12 gives 0, and a mission with no entry gives 0.
            return PModConstants.areaLoadingDiameters.TryGetValue(mission, out d) ? d.Count(x => diameterCm >= x) : 0;
        }

        public static Vector3 KatamariPosition()
        {
            Vector3 p = new Vector3();
            // Only katamari 0's position is kept; its velocity outputs are discarded.
            SimulationNativeMethods.GetKatamariTranslation(0, out p.x, out p.y, out p.z, out _, out _, out _);
            return p;
        }
    }

    public static class PModStrings
    {
        // 60 frames a second
        public static string ConvertFramesToString(int frames, TIMER_FORMAT_TAG format)
        {
            if (format == TIMER_FORMAT_TAG.SS) { return (frames / 60).ToString(); }
            // Integer maths truncates: 3723 frames give 62050 ms, so 1:02.050, and 2 frames give
            // 33 ms.
            int ms = frames * 1000 / 60;
            return $"{ms / 60000}:{ms / 1000 % 60:00}.{ms % 1000:000}";
        }

        public static string AddColor(string color, string text) { return $"<color={color}>{text}</color>"; }
    }

    public static class PModAudio
    {
        private static System.Random random = new System.Random();

        public static DefineEnum.BGM_M RandomGameplayBgm()
        {
            var tracks = (DefineEnum.BGM_M[])System.Enum.GetValues(typeof(DefineEnum.BGM_M));
            // Uniform over every BGM_M value.
            return tracks[random.Next(tracks.Length)];
        }
    }
}
