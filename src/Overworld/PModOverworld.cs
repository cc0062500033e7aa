/*
 * Identifies the current run as a RunID: the category is always ANY and the mission comes from
 * GlobalWork.
 */
using PMod.Stats;

namespace PMod.Overworld
{
    public class PModOverworld : SingletonMonoBehaviour<PModOverworld>
    {
        public Category.CATEGORY_TAG ActiveCategoryTag() { return Category.CATEGORY_TAG.ANY; }

        public RunID ActiveRunID() { return new RunID() { mission = GlobalWork.Instance.playMission, category = ActiveCategoryTag() }; }
    }
}
