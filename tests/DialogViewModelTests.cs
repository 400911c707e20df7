/*
 * Tests the dialog view models against a fake dialog service that records what it is asked to show
 * and close. Each test's constructor registers a fresh fake in ServiceContainer.Instance and
 * builds a temporary tree containing Kind/Enkel and Geschwister, which Dispose deletes. The
 * assertions check the directories that the folder browser lists and chooses, the dialog results,
 * and the recorded calls.
 */
using DialogFensterTest2.ViewModel;
using DialogFensterTest2.ViewModel.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace DialogFensterTest2.Tests
{
    public class DialogViewModelTests : IDisposable
    {
        // Merkt sich, was die ViewModels vom Dialogdienst verlangen
        private class DialogDienst : IDialogWindowService
        {
            public readonly List<object> Gezeigt = new List<object>();
            public readonly List<object> Geschlossen = new List<object>();

            public bool ShowModalDialog(string windowname, object datacontext, object owner, bool topMost, bool showInTaskbar, WindowStyle WindowStil, ResizeMode Resize, int Width, SizeToContent AutoGroesse, WindowStartupLocation StartPosition, string Titel)
            {
                Gezeigt.Add(datacontext);
                return true;
            }

            public void CloseDialog(object vm)
            {
                Geschlossen.Add(vm);
            }

            public void CloseDialog()
            {
                // No view model is passed, so a fixed text is recorded to count the call.
                Geschlossen.Add("aktueller Dialog");
            }
        }

        private readonly DialogDienst Dienst = new DialogDienst();
        /// <summary>
        /// A random name under the temp folder keeps each test's tree apart from existing files and
        /// from other tests.
        /// </summary>
        private readonly string Ordner = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public DialogViewModelTests()
        {
            // The fake is registered before any view model is created, because the tests expect
            // the view models to reach the dialog service through this container.
            ServiceContainer.Instance.AddService<IDialogWindowService>(Dienst);
            Directory.CreateDirectory(Path.Combine(Ordner, "Kind", "Enkel"));
            Directory.CreateDirectory(Path.Combine(Ordner, "Geschwister"));
        }

        public void Dispose()
        {
            // The recursive delete removes the whole tree, including the subfolders.
            Directory.Delete(Ordner, true);
        }

        [Fact]
        public void OrdnerBrowser_OeffnetGehtZurueckUndGibtGewaehltenOrdner()
        {
            var vm = new OrdnerBrowserViewModel();
            var kind = Path.Combine(Ordner, "Kind");

            vm.OeffneVerzeichnis.Execute(kind);
            Assert.Equal(new[] { Path.Combine(kind, "Enkel") }, vm.Verzeichnisse);
            Assert.Equal(kind, vm.GewaehltesVerzeichnis);

            vm.OrdnerZurueck.Execute(null);
            // Going back lists the parent's subfolders, which are sorted first because the order
            // in which directories are listed is not fixed.
            Assert.Equal(new[] { Path.Combine(Ordner, "Geschwister"), kind }, vm.Verzeichnisse.OrderBy(x => x));
            Assert.Equal(Ordner, vm.GewaehltesVerzeichnis);

            vm.OK.Execute(null);
            Assert.Equal(Ordner, vm.Ergebnis);
            Assert.Equal(new object[] { vm }, Dienst.Geschlossen);
        }

        [Fact]
        public void OrdnerBrowser_ZeigtFehlerImOkDialog()
        {
            var vm = new OrdnerBrowserViewModel();

            vm.OeffneVerzeichnis.Execute(Path.Combine(Ordner, "fehlt"));

            // Opening a missing folder must show exactly one dialog, an OK dialog whose message
            // names the folder.
            var dialog = Assert.IsType<OKDialogViewModel>(Assert.Single(Dienst.Gezeigt));
            Assert.Contains("fehlt", dialog.Meldung);
        }

        [Fact]
        public void OkDialog_SchliesstSich()
        {
            var vm = new OKDialogViewModel();

            vm.OK.Execute(null);

            Assert.Equal(new object[] { vm }, Dienst.Geschlossen);
        }

        [Fact]
        public void JaNeinDialog_SetztErgebnisUndSchliesst()
        {
            var vm = new JaNeinDialogViewModel();

            vm.Ja.Execute(null);
            Assert.True(vm.Ergebnis);
            vm.Nein.Execute(null);
            Assert.False(vm.Ergebnis);

            // Ja and Nein each close the dialog, so two closings are recorded.
            Assert.Equal(2, Dienst.Geschlossen.Count);
        }
    }
}
