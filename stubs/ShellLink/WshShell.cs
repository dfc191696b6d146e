// Stand-in for IWshRuntimeLibrary, the COM interop assembly of the Windows Script Host object model
// that 010 makes its shortcuts with (a COM reference, which the dotnet CLI cannot build). The same
// members hand each call on to Windows' own WScript.Shell object at run time, so shortcuts are real
// .lnk files; other systems have no WScript.Shell and the constructor throws there.
using System;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string WorkingDirectory { get; set; }
        void Save();
    }

    public class WshShell
    {
        private readonly dynamic _shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell", true));

        /// <summary>
        /// Special folders such as "Desktop", by name.
        /// </summary>
        public WshSpecialFolders SpecialFolders
        {
            get { return new WshSpecialFolders(_shell.SpecialFolders); }
        }

        /// <summary>
        /// A shortcut at pathLink (a .lnk file), written when it is saved.
        /// </summary>
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(_shell.CreateShortcut(pathLink));
        }
    }

    public class WshSpecialFolders
    {
        private readonly dynamic _folders;

        internal WshSpecialFolders(object folders)
        {
            _folders = folders;
        }

        public object Item(ref object index)
        {
            return _folders.Item(index);
        }
    }

    internal class WshShortcut : IWshShortcut
    {
        private readonly dynamic _shortcut;

        internal WshShortcut(object shortcut)
        {
            _shortcut = shortcut;
        }

        public string TargetPath
        {
            get { return _shortcut.TargetPath; }
            set { _shortcut.TargetPath = value; }
        }

        public string WorkingDirectory
        {
            get { return _shortcut.WorkingDirectory; }
            set { _shortcut.WorkingDirectory = value; }
        }

        public void Save()
        {
            _shortcut.Save();
        }
    }
}
