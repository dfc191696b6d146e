using System.Windows;

namespace Quadavex.LiveArc.Updater
{
  /// <summary>
  /// Interaction logic for App.xaml
  /// </summary>
  public partial class App : Application
  {
  }
}
