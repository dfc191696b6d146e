using System.Windows;

namespace Quadavex.LiveArc.Update
{
    /// <summary>
    /// The updater's texts by key, from the string dictionaries of ResourceDictionaries/Resources.xaml.
    /// MainWindowViewModel.SetCulture puts the chosen culture's dictionary last, so its texts win.
    /// </summary>
    public static class ResourceManager
    {
        public static string GetString(string key)
        {
            return Application.Current.Dispatcher.Invoke(() => Application.Current.TryFindResource(key) as string);
        }
    }

    /// <summary>
    /// The same texts through a System.Resources.ResourceManager, the form some states use.
    /// </summary>
    public static class Resource_Manager
    {
        private static readonly System.Resources.ResourceManager _resourceManager = new StringDictionaryResourceManager();

        public static System.Resources.ResourceManager ResourceManager
        {
            get { return _resourceManager; }
        }

        private class StringDictionaryResourceManager : System.Resources.ResourceManager
        {
            public override string GetString(string name)
            {
                return Update.ResourceManager.GetString(name);
            }
        }
    }
}
