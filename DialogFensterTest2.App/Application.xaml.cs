/*
 * Registers the WPF window and dialog service implementations in the shared ServiceContainer when
 * the application starts, so view models can resolve them through IWindowService and
 * IDialogWindowService.
 */
using DialogFensterTest2.ViewModel.Services;
using System.Windows;

namespace DialogFensterTest2.App
{
    /// <summary>
    /// Interaktionslogik für "Application.xaml"
    /// </summary>
    public partial class Application : System.Windows.Application
    {
        public Application()
        {
            Startup += Application_Startup;
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // Registration runs in the Startup handler, so the services exist only once Startup
            // has fired.
            ServiceContainer.Instance.AddService<IWindowService>(new Services.WindowService());
            ServiceContainer.Instance.AddService<IDialogWindowService>(new Services.DialogWindowService());
        }
    }
}
