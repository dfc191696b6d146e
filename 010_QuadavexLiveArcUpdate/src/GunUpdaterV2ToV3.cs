/*
 * Declares an empty public class in the update namespace.
 */
using System.Windows;

namespace Quadavex.LiveArc.Update
{
    public class GunUpdaterV2ToV3
    {

    }
}
