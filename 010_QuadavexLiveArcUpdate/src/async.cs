/*
 * Declares an internal class named async that has no members.
 */
namespace Quadavex.LiveArc.Update
{
    class async
    {
    }
}
