/*
 * Compares UIDs only through the native UidGreaterThan. Two UIDs are equal when neither is
 * greater, and < swaps its operands to use >.
 */
namespace NMotive
{
    public partial class UID
    {
        /// <summary>
        /// Two null UIDs are equal; a null UID equals no other.
        /// </summary>
        public static unsafe bool operator ==(UID lhs, UID rhs)
        {
            if ((object)lhs == null || (object)rhs == null)
                return (object)lhs == (object)rhs;
            return !Module1.UidGreaterThan(lhs.mNativeUid, rhs.mNativeUid) && !Module1.UidGreaterThan(rhs.mNativeUid, lhs.mNativeUid);
        }

        public static bool operator <(UID lhs, UID rhs)
        {
            return rhs > lhs;
        }

        public bool Equals(UID other)
        {
            return this == other;
        }

        public int CompareTo(UID other)
        {
            // Equality gives 0, and only then is < consulted to choose between -1 and 1.
            return this == other ? 0 : this < other ? -1 : 1;
        }
    }
}
