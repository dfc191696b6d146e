/*
 * Numeric role codes for Student, Instructor and SystemAdmin, spaced in hundreds.
 */
namespace Quadavex.LiveArc.Services
{
    public static class UserRoles
    {

        public static int Student = 100;

        public static int Instructor = 200;

        public static int SystemAdmin = 300;
    }
}
