/*
 * Each fact checks one piece of the app: that the about view model closes through its callback,
 * that DAM settings survive a save and reload, which catalog path wins, that the injection model
 * registers the editing services, and that the main content view follows navigation events. The
 * settings and main content facts use folder names that are new on each run, so no earlier run's
 * files are picked up.
 */
using System;
using System.IO;
using System.Windows.Threading;
using Common.App;
using Common.Core.Interfaces;
using Common.Core.Services;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Events.Navigation;
using Common.Infrastructure.Interfaces.Dialogs;
using Common.Infrastructure.Logics;
using Sydalin.DAM.About.ViewModels;
using Sydalin.DAM.Core.Containers;
using Sydalin.DAM.Core.Logics;
using Sydalin.DAM.Core.Settings;
using Sydalin.DAM.Infrastructure;
using Sydalin.DAM.MainContent.ViewModels;
using Unity;
using Xunit;

namespace Sydalin.Tests
{
    public class AppTests
    {
        public AppTests()
        {
            // xUnit builds a new AppTests for every fact, so this runs before each one.
            TestEnvironment.Start();
        }

        [Fact]
        public void AboutShowsTheAppNameAndCloses()
        {
            var closed = false;
            var viewModel = new AboutWindowViewModel(() => closed = true);

            Assert.Equal(ApplicationHelper.Instance.AppInfo.AppName, viewModel.AppName);
            viewModel.CloseWindowCommand.Execute(null);
            Assert.True(closed);
        }

        [Fact]
        public void DamSettingsAreKeptAcrossLoads()
        {
            // The Guid in "N" form gives a new settings folder on each run, so the first load is
            // expected to be a first launch.
            var paths = new PathsProvider("Sydalin.Tests.Settings." + Guid.NewGuid().ToString("N"));
            var first = new SettingsProvider(paths);
            Assert.True(first.DAMSettings.IsFirstLaunch);
            first.DAMSettings.LaunchNumber++;
            first.DAMSettings.IsFirstLaunch = false;
            first.DAMSettings.ImagePath = "started with.png";
            first.Save();

            // A second provider over the same paths reads back what Save wrote. LaunchNumber is
            // expected as 1 after one increment, and IsFirstLaunch as false. ImagePath is expected
            // back as null, so it does not survive the reload.
            var second = new SettingsProvider(paths);
            Assert.Equal(1, second.DAMSettings.LaunchNumber);
            Assert.False(second.DAMSettings.IsFirstLaunch);
            Assert.Null(second.DAMSettings.ImagePath);
            Directory.Delete(paths.GetAppSettingsFolder(), true);
        }

        [Fact]
        public void CatalogPathIsTheGivenThenTheSavedThenTheAskedThenTheDefaultOne()
        {
            var paths = new DAMPathsProvider("Sydalin.Tests.Catalogs");
            // GetTempFileName creates an empty file, so saved names an existing file, while
            // missing (saved plus ".gone") names none.
            var saved = Path.GetTempFileName();
            var missing = saved + ".gone";

            // The rows trace the expected order of precedence. A path given to the constructor
            // beats an existing saved one. Otherwise an existing saved path is used. A missing one
            // makes it ask the dialog, and a null answer gives the default. With no saved path at
            // all, the default is expected even though the dialog would answer.
            Assert.Equal("given.sydcat", new CatalogPathCreator(paths, new AnsweringDialog("asked.sydcat"), "given.sydcat").GetCatalogPath(saved));
            Assert.Equal(saved, new CatalogPathCreator(paths, new AnsweringDialog("asked.sydcat"), null).GetCatalogPath(saved));
            Assert.Equal("asked.sydcat", new CatalogPathCreator(paths, new AnsweringDialog("asked.sydcat"), null).GetCatalogPath(missing));
            Assert.Equal(paths.GetDefaultCatalogPath(), new CatalogPathCreator(paths, new AnsweringDialog(null), null).GetCatalogPath(missing));
            Assert.Equal(paths.GetDefaultCatalogPath(), new CatalogPathCreator(paths, new AnsweringDialog("asked.sydcat"), null).GetCatalogPath(null));
        }

        [Fact]
        public void TheInjectionModelResolvesTheEditingServices()
        {
            new BaseInjectionModel(Dispatcher.CurrentDispatcher, TestEnvironment.AppName, false, false).Register();
            var container = IOContainer.Instance;

            var layers = container.Resolve<ILayersService>();
            // Two resolves must return the same object, so ILayersService is expected to be held
            // as one shared instance.
            Assert.Same(layers, container.Resolve<ILayersService>());
            Assert.NotNull(container.Resolve<BrushService>());
            Assert.NotNull(container.Resolve<CloneAndStampService>());
            Assert.NotNull(container.Resolve<CropService>());

            // An 8 by 6 PNG header is enough for the loader. One added layer must make two, so a
            // loaded document is expected to start with one layer.
            var document = container.Resolve<IImageLoader>().LoadImage(TestImages.WritePng(8, 6));
            layers.AddAdjustmentLayerAfterCurrent(document, default);
            Assert.Equal(2, document.Layers.Count);
        }

        [Fact]
        public void MainContentShowsTheViewNavigatedTo()
        {
            var container = new DAMContainer(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "catalog.sydcat"));
            // The view model must subscribe to NavigationToModuleEvent while it is built, because
            // the events are published only afterwards. Each assert follows its Publish at once.
            var viewModel = new MainContentViewModel(null, null, null, container, false);
            var navigation = EventContainer.EventInstance.EventAggregator.GetEvent<NavigationToModuleEvent>();

            navigation.Publish(NavigationToViewEnum.Picker);
            Assert.Equal(ViewModesEnum.SingleImage, viewModel.ViewMode);
            navigation.Publish(NavigationToViewEnum.Gallery);
            Assert.Equal(ViewModesEnum.Gallery, viewModel.ViewMode);
        }

        /// <summary>
        /// Returns the fixed answer it was built with on every call. Null is used for a dialog that
        /// gives no path.
        /// </summary>
        private class AnsweringDialog : ICatalogDialog
        {
            private readonly string _answer;

            public AnsweringDialog(string answer) => _answer = answer;

            public string AskCatalogPath() => _answer;
        }
    }
}
