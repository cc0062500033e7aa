/*
 * Keeps the mod's options, personal bests and per-type object totals in one XML file in the
 * working directory. XmlSaveFile loads it when constructed and on each Load and rewrites it whole
 * on each Save; ObjectCountsSave adds a run's counts to the totals and saves at once. A missing
 * file gives default data.
 */
using PMod.Stats;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace PMod.Save
{
    public enum TIMER_FORMAT_TAG { M_SS_MMM, SS };

    public class ModOptions
    {
        public TIMER_FORMAT_TAG timerFormat = TIMER_FORMAT_TAG.M_SS_MMM;
        public bool showInGameSplits = false;
        public bool spawnCousins = true;
        public bool spawnPresents = true;
        public int bgm = -1; // -1: the mission's own, -2: random, n: track n
    }

    public class ObjectCount
    {
        public int type;
        public int count;
    }

    public class SaveData
    {
        public ModOptions modOptions = new ModOptions();
        public List<PersonalBest> personalBests = new List<PersonalBest>();
        public List<ObjectCount> objectCounts = new List<ObjectCount>();
    }

    public class XmlSaveFile : SingletonMonoBehaviour<XmlSaveFile>
    {
        public const string path = "PModSave.xml";
        private static XmlSerializer serializer = new XmlSerializer(typeof(SaveData));

        public SaveData saveData;

        /// <summary>
        /// A malformed file makes Deserialize throw here, on first access to Instance.
        /// </summary>
        public XmlSaveFile() { Load(); }

        public void Load()
        {
            if (!File.Exists(path)) { saveData = new SaveData(); return; }
            // Elements absent from the XML keep the field defaults of SaveData and ModOptions.
            using (FileStream s = File.OpenRead(path)) { saveData = (SaveData)serializer.Deserialize(s); }
        }

        public void Save()
        {
            using (FileStream s = File.Create(path)) { serializer.Serialize(s, saveData); }
        }
    }

    public class ObjectCountsSave : SingletonMonoBehaviour<ObjectCountsSave>
    {
        private XmlSaveFile saveFile = XmlSaveFile.Instance;

        public void AddCounts(Dictionary<int, int> counts)
        {
            // Null counts change nothing and skip the save.
            if (counts == null) { return; }
            List<ObjectCount> totals = saveFile.saveData.objectCounts;
            foreach (var pair in counts)
            {
                // Totals {5: 2} plus counts {5: 2, 3: 1} give {5: 4, 3: 1}; a type seen for the
                // first time starts from 0.
                ObjectCount total = totals.Find(t => t.type == pair.Key);
                if (total == null) { totals.Add(total = new ObjectCount() { type = pair.Key }); }
                total.count += pair.Value;
            }
            saveFile.Save();
        }
    }
}
