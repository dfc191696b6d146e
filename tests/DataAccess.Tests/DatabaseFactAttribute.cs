using System;
using System.Data.SQLite;
using System.Runtime.InteropServices;
using Xunit;

namespace DataAccess.Tests
{
    /// <summary>
    /// A test on the database; skipped, saying why, where the SQLite native library does not load
    /// (it ships for x86-64 Linux only).
    /// </summary>
    public sealed class DatabaseFactAttribute : FactAttribute
    {
        public static readonly string SqliteLoadError = LoadError();

        public DatabaseFactAttribute()
        {
            if (SqliteLoadError != null)
                Skip = "The SQLite native library does not load on " + RuntimeInformation.OSDescription + " " + RuntimeInformation.ProcessArchitecture + ": " + SqliteLoadError;
        }

        private static string LoadError()
        {
            try
            {
                using (var connection = new SQLiteConnection("Data Source=:memory:"))
                    connection.Open();
                return null;
            }
            catch (Exception e)
            {
                return e.GetBaseException().Message;
            }
        }
    }
}
