using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Quadavex.LiveArc.DataAccess.Entities.Mig;
using Quadavex.LiveArc.DataAccess.Entities.Stick;

namespace Quadavex.LiveArc.DataAccess.Entities
{
    /// <summary>
    /// Role codes stored in RoleEntity.Role. These are mutable static fields, so any code can
    /// reassign them at runtime.
    /// </summary>
    public static class UserRoles
    {
        public static int Student = 100;
        public static int Instructor = 200;
        public static int SystemAdmin = 300; 
    }

    public class UserEntity
    {
        /// <summary>
        /// Collections and owned objects start non-null so new users can be filled in without null
        /// checks before saving.
        /// </summary>
        public UserEntity()
        {
            TestSets = new List<TestSetEntity>();
            StickTestSets = new List<StickTestSetEntity>();
            Roles = new List<RoleEntity>();
            ObjDates = new CreateUpdateDates();
            // A new user always gets a preferences row whose position values all start at 1. A user
            // that Entity Framework reads (a proxy subclass) gets none here: its own row is lazy
            // loaded, which happens only while the reference is null, and no second row is saved.
            if (GetType() == typeof(UserEntity))
                UserStickPreferences = new UserStickPreferencesEntity();
        }
       
        public int Id { get; set; }

        /// <summary>
        /// PasswordHash is required as well, so a user cannot be saved without both fields set.
        /// </summary>
        [Required]
        public string Username { get; set; }

        /// <summary>
        /// Stores Hash+Salt combo (Used by AspNetUser table)
        /// </summary>
        [Required]
        public string PasswordHash { get; set; }

        /// <summary>
        /// This column is to have the same ID as AspNetUser table.
        /// This will be used to implement identity server implementation.
        /// </summary>
        public string UserId { get; set; }

        public DateTime RegistrationDate { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }
        public virtual CreateUpdateDates ObjDates { get; set; }
        public bool IsLeftHanded { get; set; }
        public bool HasSeenAssignmentSelectionToast { get; set; }
        public bool HasSeenWPSToast { get; set; }
        public bool HasSeenModeToggleToast { get; set; }
        public bool HasSeenSimFeedbackToast { get; set; }
        public bool HasSeenWeldFeedbackToast { get; set; }

        /// <summary>
        /// The HasSeen flags default to false, so a new user sees every toast and guide message
        /// once.
        /// </summary>
        public bool HasSeenTackingTouchDoneToast { get; set; }

        public bool HasSeenSmartGuideMessage { get; set; }
        public bool HasSeenSmartGunNavMessage { get; set; }
        public bool HasSeenSmartStingerGuideMessage { get; set; }
        public bool HasSeenSmartStingerNavMessage { get; set; }


        public virtual ICollection<RoleEntity> Roles { get; set; }
        public virtual ICollection<TestSetEntity> TestSets { get; set; }
        public virtual ICollection<StickTestSetEntity> StickTestSets { get; set; }
        public virtual UserStickPreferencesEntity UserStickPreferences { get; set; }
    }

    public class RoleEntity
    {
        public int Id { get; set; }
        /// <summary>
        /// Holds one of the UserRoles codes: 100, 200 or 300.
        /// </summary>
        public int Role { get; set; }

    }

    public class UserStickPreferencesEntity
    {
        /// <summary>
        /// The key is the user's Id, which makes this a one-to-one row per user rather than a
        /// separate identity.
        /// </summary>
        [Key]
        public int UserId { get; set; }

        public UserStickPreferencesEntity()
        {
            Pos1F = 1;
            Pos2F = 1;
            Pos3F = 1;
            Pos4F = 1;
            Pos1G = 1;
            Pos2G = 1;
            Pos3G = 1;
            Pos4G = 1;
        }

        public int Pos1F { get; set; }
        public int Pos2F { get; set; }
        public int Pos3F { get; set; }
        public int Pos4F { get; set; }
        public int Pos1G { get; set; }
        public int Pos2G { get; set; }
        public int Pos3G { get; set; }
        public int Pos4G { get; set; }
    }
}
