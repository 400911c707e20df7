/*
 * Contract through which view models show a modal dialog for a data context with window options,
 * then close it by view model or close the current one.
 */
namespace DialogFensterTest2.ViewModel.Services
{
    public interface IDialogWindowService
    {
        bool ShowModalDialog(string windowname, object datacontext, object owner, bool topMost, bool showInTaskbar, WindowStyle WindowStil, ResizeMode Resize, int Width, SizeToContent AutoGroesse, WindowStartupLocation StartPosition, string Titel);

        void CloseDialog(object vm);

        void CloseDialog();
    }
}
