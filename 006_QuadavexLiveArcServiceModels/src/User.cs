/*
 * User record shared by the login, user and delete services. It holds identity fields, one-time UI
 * message flags, role numbers, test history and stick preferences. The constructor fills every
 * collection and the preferences object, so a new User never has null lists. An empty
 * LoginResponse therefore still serializes a complete user shape.
 */
using System;
using System.Collections.Generic;
using Quadavex.LiveArc.ServiceModels.Stick.Models;

namespace Quadavex.LiveArc.ServiceModels
{
    public class User
    {
        /// <summary>
        /// Initialising here lets callers add to TestSets, StickTestSets or Roles without null
        /// checks.
        /// </summary>
        public User()
        {
            TestSets = new List<TestSet>();
            StickTestSets = new List<StickTestSet>();
            Roles = new List<int>();
            this.UserStickPreferences = new UserStickPreferences();
        }
        public int Id { get; set; }
        public string Username { get; set; }
        public DateTime RegistrationDate { get; set; }
        /// <summary>
        /// A string separate from the int Id; the code here does not link the two.
        /// </summary>
        public string UserId { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public bool IsLeftHanded { get; set; }
        /// <summary>
        /// These flags default to false on a new instance. A true value records that the named
        /// message was already shown.
        /// </summary>
        public bool HasSeenAssignmentSelectionToast { get; set; }
        public bool HasSeenWPSToast { get; set; }
        public bool HasSeenModeToggleToast { get; set; }
        public bool HasSeenSimFeedbackToast { get; set; }
        public bool HasSeenWeldFeedbackToast { get; set; }
        public bool HasSeenTackingTouchDoneToast { get; set; }
        public bool HasSeenSmartGuideMessage { get; set; }
        public bool HasSeenSmartGunNavMessage { get; set; }
        public bool HasSeenSmartStingerGuideMessage { get; set; }
        public bool HasSeenSmartStingerNavMessage { get; set; }
        /// <summary>
        /// Roles are held as plain integers with no mapping defined in this code.
        /// </summary>
        public List<int> Roles { get; set; }
        public List<TestSet> TestSets { get; set; }
        public List<StickTestSet> StickTestSets { get; set; }
        public UserStickPreferences UserStickPreferences { get; set; } 
    }
}
