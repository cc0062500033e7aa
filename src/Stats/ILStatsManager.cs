/*
 * Keeps one personal best per RunID in the save file: RecordCurrentRun checks the current run,
 * adds a first entry or replaces a beaten one and saves, and the replaced score stays readable
 * through GetOverwrittenPbScore until the next call.
 */
using PMod.Gameplay;
using PMod.Save;

namespace PMod.Stats
{
    // A struct, so two with the same mission and category are Equal.
    public struct RunID
    {
        public DefineEnum.GAMEINFO_MIS mission;
        public Category.CATEGORY_TAG category;
    }

    public class PersonalBest
    {
        public RunID runID;
        public Score.AbstractScore score;
    }

    public class ILStatsManager : SingletonMonoBehaviour<ILStatsManager>
    {
        private XmlSaveFile saveFile = XmlSaveFile.Instance;
        private Score.AbstractScore overwrittenPbScore = null;

        public Score.AbstractScore GetOverwrittenPbScore() { return overwrittenPbScore; }

        // Returns whether the run was a valid completion; saves it when it is a new personal best.
        public bool RecordCurrentRun()
        {
            PModGameplay gameplay = PModGameplay.Instance;
            RunState run = gameplay.CurrentRunState();
            // Reset on every call, so an invalid run or one that doesn't beat the best reports
            // null.
            overwrittenPbScore = null;
            if (!run.IsValidCompletion()) { return false; }

            RunID id = gameplay.ActiveRunID();
            PersonalBest pb = saveFile.saveData.personalBests.Find(p => p.runID.Equals(id));
            if (pb == null)
            {
                saveFile.saveData.personalBests.Add(new PersonalBest() { runID = id, score = run.score });
                saveFile.Save();
            }
            else if (run.score.CompareTo(pb.score) > 0)
            {
                overwrittenPbScore = pb.score;
                pb.score = run.score;
                saveFile.Save();
            }
            return true;
        }
    }
}
