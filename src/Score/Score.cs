/*
 * Comparable run results for personal bests, each CompareTo casting the other score to its own
 * kind, so comparing different kinds throws InvalidCastException. Fewer frames win for time, a
 * larger diameter for size, and for counts the direction follows moreWins.
 */
using System.Xml.Serialization;

namespace PMod.Score
{
    public class GameTime
    {
        public int igtFrames;
    }

    // CompareTo is positive when this score beats the other.
    [XmlInclude(typeof(TimeScore)), XmlInclude(typeof(SizeScore)), XmlInclude(typeof(CountScore))]
    public abstract class AbstractScore
    {
        public abstract int CompareTo(AbstractScore other);
    }

    public class TimeScore : AbstractScore
    {
        public int igtFrames;

        /// <summary>
        /// Operands swapped: 100 frames against 120 gives 120.CompareTo(100), which is positive.
        /// </summary>
        public override int CompareTo(AbstractScore other) { return ((TimeScore)other).igtFrames.CompareTo(igtFrames); }
    }

    public class SizeScore : AbstractScore
    {
        public float diameterCm;

        public override int CompareTo(AbstractScore other) { return diameterCm.CompareTo(((SizeScore)other).diameterCm); }
    }

    public class CountScore : AbstractScore
    {
        public int count;
        public bool moreWins;

        public override int CompareTo(AbstractScore other)
        {
            int c = count.CompareTo(((CountScore)other).count);
            // Only this score's moreWins decides the direction.
            return moreWins ? c : -c;
        }
    }
}
