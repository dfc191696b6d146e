using System;

#pragma warning disable 1591

namespace NMotive
{
    /// <summary>
    /// Object used to identify items in a Motive document.
    /// </summary>
    public partial class UID : IEquatable<UID>, IComparable<UID>
    {
        unsafe Core.cUID* mNativeUid;

        internal unsafe UID(Core.cUID* nativeUid)
        {
            mNativeUid = nativeUid;
        }

        public unsafe long HighBits
        {
            get
            {
                long result;

                if (mNativeUid != null)
                {
                    // Reads the first 64 bits of the native identifier directly, so this depends
                    // on the memory layout of cUID.
                    result = *(long*)mNativeUid;
                }
                else
                {
                    // -1 marks a UID with no native object behind it.
                    result = -1;
                }

                return result;
            }
        }

        internal unsafe Core.cUID* NativeImpl
        {
            get
            {
                return mNativeUid;
            }
        }

        public static bool operator !=(UID lhs, UID rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// Returns true if the left operand is less than or equal to the right operand.
        /// </summary>
        public static bool operator <=(UID lhs, UID rhs)
        {
            // Relies on the < and == operators declared elsewhere in this partial class.
            return lhs < rhs || lhs == rhs;
        }

        public static unsafe bool operator >(UID lhs, UID rhs)
        {
            bool result;

            // A null left operand is treated as greater only when the right operand is also null,
            // and a non-null left operand is always greater than a null right operand.
            if ((object)lhs == null)
            {
                result = (object)rhs == null;
            }
            else if ((object)rhs == null)
            {
                result = true;
            }
            else
            {
                // The comparison is delegated to native code and takes only the wrapped pointers.
                result = Module1.UidGreaterThan(lhs.mNativeUid, rhs.mNativeUid);
            }

            return result;
        }

        /// <summary>
        /// Returns true if the left operand is greater than or equal to the right operand.
        /// </summary>
        public static bool operator >=(UID lhs, UID rhs)
        {
            return lhs > rhs || lhs == rhs;
        }
    }
}
