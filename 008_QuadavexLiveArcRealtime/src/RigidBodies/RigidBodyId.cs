/*
 * Integer ids for rigid bodies, with GetName mapping a few of them to display names.
 */
namespace Quadavex.LiveArc.Realtime.RigidBodies
{
    public class RigidBodyId
    {
        /// <summary>
        /// Marks that no rigid body is assigned.
        /// </summary>
        public const int None = -1;
        public const int Clamp = 4;
        public const int SmartGunLeft = 11;
        public const int SmartGunRight = 12;
        public const int Table = 2;
        public const int TableCalibrator = 3;

        /// <summary>
        /// Only SmartGunLeft and Table have their own names; every other id, SmartGunRight
        /// included, returns "None".
        /// </summary>
        public static string GetName(int id)
        {
            string name = "";
            switch(id)
            {
                case SmartGunLeft:
                    name = "Smart Gun";
                    break;

                case Table:
                    name = "Table";
                    break;

                default:
                    name = "None";
                    break;
            }

            return name;
        }

    }

}
