/*
 * Holds one process-wide LiveArcContext, built on first access and pointed at a per-user local
 * application data folder named by the AppDataFolderName setting.
 */
using System;
using System.Configuration;
using System.Data.Entity;
using System.IO;

namespace Quadavex.LiveArc.Services
{
    using Quadavex.LiveArc.DataAccess;

    public class EntityContext
    {
        private static LiveArcContext _instance;

        private EntityContext()
        {
        }

        public static LiveArcContext Instance
        {
            get
            {
                // Only the first read builds the context, so every caller shares its tracked
                // entities.
                if (_instance == null)
                {
                    var filename = ConfigurationManager.AppSettings["AppDataFolderName"];
                    var dataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), filename);
                    if (!Directory.Exists(dataDirectory))
                    {
                        Directory.CreateDirectory(dataDirectory);
                    }
                    _instance = new LiveArcContext(dataDirectory);
                    // With automatic detection off, edits need DetectChanges or an explicit state
                    // change before saving.
                    _instance.Configuration.AutoDetectChangesEnabled = false;
                }
                return _instance;
            }
        }
    }
}
