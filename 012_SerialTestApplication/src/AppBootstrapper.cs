/*
 * Starts the Caliburn.Micro application: the constructor initializes the bootstrapper for the
 * running WPF application, and startup shows ShellViewModel as the root window.
 */
using System.Windows;
using Caliburn.Micro;
using SerialTestApplication.ViewModels;

namespace SerialTestApplication
{
    public class AppBootstrapper : BootstrapperBase
    {
        public AppBootstrapper()
            : base(useApplication: true)
        {
            Initialize();
        }

        protected override void OnStartup(object sender, StartupEventArgs e)
        {
            DisplayRootViewFor<ShellViewModel>();
        }
    }
}
