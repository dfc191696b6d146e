using System.Windows;
using Quadavex.LiveArc.Update;

namespace Quadavex.LiveArc.Updater
{
  /// <summary>
  /// The updater's one window. Its view model runs the install or update once the window shows.
  /// </summary>
  public partial class MainWindow : Window
  {
    public MainWindow()
    {
      InitializeComponent();
      MainWindowViewModel viewModel = new MainWindowViewModel();
      DataContext = viewModel;
      Loaded += (sender, e) => viewModel.OnLoaded();
    }
  }
}
