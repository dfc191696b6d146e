using System.Collections.Generic;
using System.Text;

namespace Quadavex.LiveArc.Realtime.RigidBodies
{
    /// <summary>
    /// Notes: This class is required as is to obtain the orientation of
    /// the calibration tool, which is not known ahead of time. 
    /// </summary>
    public class RigidBodyList : List<RigidBody>
    {
        StringBuilder _sb = new StringBuilder();

        /// <summary>
        /// Reuses one StringBuilder, so calling ToString on the same list from two threads at once
        /// can mix up the output.
        /// </summary>
        public override string ToString()
        {
            _sb.Clear();
            _sb.Append("RB Count:" + this.Count.ToString() + " * ");
            foreach (RigidBody rb in this)
            {
                _sb.Append(" * [" + rb.ToString() + "]");
            }

            return _sb.ToString();
        }
    }
}
