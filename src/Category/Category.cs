/*
 * Decides what counts as a completed run and how it is scored, through the abstract category
 * contract and its only implementation, AnyCategory, which CategoryHelper returns for any tag.
 * AnyCategory answers null to the game type, cousin spawn and HUD counter queries and never
 * re-enforces completion. A run is valid unless PModGameplay reports infinite remaining time, and
 * its score is the current time score.
 */
using PMod.Gameplay;

namespace PMod.Category
{
    public enum CATEGORY_TAG { ANY };

    public abstract class AbstractCategory
    {
        public abstract DefineEnum.GI_GAMETYPE? GetGameType();
        public abstract bool? OverrideCousinSpawn();
        public abstract int? GetHudCounterValue();
        public abstract bool CheckValidity();
        public abstract bool CheckCompleted();
        public abstract bool ReEnforceCompletion();
        public abstract Score.AbstractScore GetScore();
    }

    // Any%: the mission's own goal, timed.
    public class AnyCategory : AbstractCategory
    {
        public override DefineEnum.GI_GAMETYPE? GetGameType() { return null; }
        public override bool? OverrideCousinSpawn() { return null; }
        public override int? GetHudCounterValue() { return null; }
        public override bool CheckValidity() { return !PModGameplay.Instance.infiniteRemainingTime; }
        public override bool ReEnforceCompletion() { return false; }
        public override Score.AbstractScore GetScore() { return PModGameplay.Instance.CurrentTimeScore(); }

        public override bool CheckCompleted()
        {
            PModGameplay g = PModGameplay.Instance;
            int goal = g.ThemeObjectGoal();
            // A positive theme goal takes precedence: with a goal of 100 the run completes at 100
            // theme objects, whatever the diameter.
            if (goal > 0) { return g.AttachedThemeObjectCount() >= goal; }
            return g.AttachedClearObject() || g.CurrentDiameterCm() >= g.CurrentClearDiameterCm();
        }
    }

    public static class CategoryHelper
    {
        public static AbstractCategory GetCategoryInstance(CATEGORY_TAG tag) { return new AnyCategory(); }
    }
}
