using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;

namespace Quadavex.LiveArc.Update.Framework
{
    /// <summary>
    /// The SQL Server Compact 4.0 runtime that LiveArc's database needs: whether Windows has it,
    /// and its installer (SSCERuntime_x64-ENU.msi, shipped beside the updater).
    /// </summary>
    public static class RedistHelper
    {
        private const string SqlCeRegistryKey = @"SOFTWARE\Microsoft\Microsoft SQL Server Compact Edition\v4.0";

        public static bool IsSqlCeInstalled()
        {
            using (RegistryKey machine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (RegistryKey sqlCe = machine.OpenSubKey(SqlCeRegistryKey))
            {
                return sqlCe != null;
            }
        }

        /// <summary>
        /// Runs the installer with its progress shown and waits until it ends.
        /// </summary>
        public static void InstallSqlCe()
        {
            string installer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SSCERuntime_x64-ENU.msi");
            using (Process process = Process.Start("msiexec.exe", "/i \"" + installer + "\" /passive"))
            {
                process.WaitForExit();
            }
        }
    }
}
