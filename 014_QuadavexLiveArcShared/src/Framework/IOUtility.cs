using System.IO;

namespace Quadavex.LiveArc.Shared.Framework
{
    public static class IOUtility
    {
        /// <summary>
        /// Copies the files of sourceDirName into destDirName, which is created if needed, over
        /// any files of the same name; with copySubDirs the subfolders are copied the same way.
        /// </summary>
        public static void DirectoryCopy(string sourceDirName, string destDirName, bool copySubDirs)
        {
            DirectoryInfo source = new DirectoryInfo(sourceDirName);
            Directory.CreateDirectory(destDirName);

            foreach (FileInfo file in source.GetFiles())
            {
                file.CopyTo(Path.Combine(destDirName, file.Name), true);
            }

            if (copySubDirs)
            {
                foreach (DirectoryInfo subDir in source.GetDirectories())
                {
                    DirectoryCopy(subDir.FullName, Path.Combine(destDirName, subDir.Name), true);
                }
            }
        }
    }
}
