// Stand-in for Katamari Damacy REROLL's own code, which this machine lacks: only the members PMod calls, holding the game's state plainly.
using System.Collections.Generic;
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour, new()
{
    private static T instance;

    public static T Instance { get { return instance ?? (instance = new GameObject(typeof(T).Name).AddComponent<T>()); } }
}

public static class DefineEnum
{
    public enum GAMEINFO_MIS { MAS1, MAS2, CANCER, ETERNAL1 }
    public enum GI_GAMETYPE { NORMAL, NUMBER, ETERNAL }
    public enum BGM_M { KATAMARI_ON_THE_ROCKS, LONELY_ROLLING_STAR, MAS_GOOD_LIFE }
    public enum GAMEMSG_1ST { FIRST_ROLL, FIRST_CLEAR }
}

public class GlobalWork : SingletonMonoBehaviour<GlobalWork>
{
    public DefineEnum.GAMEINFO_MIS playMission;
    public DefineEnum.GI_GAMETYPE u8GameType;
    public int playArea;
    public float f32StartDiameter;
    public float f32ClearDiameter;
    public float[] katamariDiameter = new float[2];
    public Dictionary<int, int>[] dicCollectedProps;
    public int u16CatchCountB;
    public bool isGetClearMono;
    public Player[] player = { new Player(), new Player() };
    public GameManager manGame = new GameManager();
    public List<Prop> listProp = new List<Prop>();
}

public class GlobalManager : SingletonMonoBehaviour<GlobalManager>
{
    public int gameTime;

    public void gYm_GameSetTime(int time) { gameTime = time; }

    public void SetNextArea() { GlobalWork.Instance.playArea++; }
}

public class Player
{
    public int[] oujiState = new int[8];
    public bool paused;

    public void OnPause() { paused = true; }
    public void OnUnpause() { paused = false; }
}

public class GameManager
{
    public MessageSystem sMsgSys = new MessageSystem();
}

public class MessageSystem
{
    public void gYm_MessageForceEnd() { Debug.Log("Messages closed"); }
}

public class Prop : MonoBehaviour
{
    public int u16MonoNameIdx;
}

public class PauseMenu : MonoBehaviour { }

public class GameBreak
{
    public static bool isStarDust;
}

public static class SimulationNativeMethods
{
    public static Vector3[] translation = new Vector3[2];
    public static Vector3[] velocity = new Vector3[2];
    public static float[] radius = new float[2];

    public static void GetKatamariTranslation(int simulationID, out float outX, out float outY, out float outZ, out float outVX, out float outVY, out float outVZ)
    {
        Vector3 p = translation[simulationID], v = velocity[simulationID];
        outX = p.x; outY = p.y; outZ = p.z;
        outVX = v.x; outVY = v.y; outVZ = v.z;
    }

    public static void SetKatamariTranslation(int simulationID, float x, float y, float z) { translation[simulationID] = new Vector3(x, y, z); }

    public static void AddKatamariRadius(int simulationID, float radius) { SimulationNativeMethods.radius[simulationID] += radius; }

    public static void MonoInitUnityPlacements(int area) { Debug.Log("Placements of area " + area + " loaded"); }
}
