/*
 * Contract for opening a window for a data context and owner, and closing it again.
 */
namespace DialogFensterTest2.ViewModel.Services
{
    public interface IWindowService
    {
        bool OpenWindow(string windowname, object datacontext, object owner, bool topMost = false, bool showInTaskbar = true);

        void CloseWindow(object vm);

        void CloseWindow();
    }
}
