using System;
using System.IO;
using System.Media;

namespace Quadavex.LiveArc.Update
{
    /// <summary>
    /// Plays the Windows sounds (files of the Windows Media folder, named from that folder).
    /// </summary>
    public class SoundManager
    {
        private static readonly SoundManager _instance = new SoundManager();

        public static SoundManager Instance
        {
            get { return _instance; }
        }

        public void Play(string soundFile)
        {
            string mediaFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Media");
            new SoundPlayer(mediaFolder + soundFile).Play();
        }
    }
}
