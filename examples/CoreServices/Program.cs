/*
 * Runs the editing services without a window. It initialises the app environment, online addresses
 * and the image engine in the same order as ApplicationBase.OnStartup, then registers the shared
 * services. It loads the image named by the first argument and drives ILayersService through
 * adding, changing and merging layers. Every service comes from IOContainer after Register has
 * filled it, and the printed results are read back from the same document object the calls
 * changed.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows.Threading;
using Common.App;
using Common.Core.Interfaces;
using Common.Core.Models.History;
using Common.Infrastructure.ApplicationEnvironment;
using Common.Infrastructure.Consts;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Logics;
using Common.Infrastructure.Logics.Special;
using MiplWrapper;
using Unity;

namespace CoreServices
{
    /// <summary>
    /// Starts the editing services as the app does, opens the image given and runs a few layer
    /// operations on it, then prints the layers and the history.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            ApplicationHelper.Init(new ApplicationInfo("Sydalin.DAM", "Sydalin3", ApplicationIDEnum.Sydalin3, ApplicationTypeEnum.Main,
                BundleIdEnum.DAM, new Version(1, 0, 0, 0), 5));
            UrlManager.Init(new Sydalin3OnlineUrls());
            MiplEngine.Init(MiplContext.MIPLCONTEXT_DAM);
            new BaseInjectionModel(Dispatcher.CurrentDispatcher, "Sydalin.DAM", false, false).Register();

            // Resolve works only after Register above; the layers service and HistoryService are
            // one instance each in this container, so every Resolve of them returns the same
            // object.
            var container = IOContainer.Instance;
            var layers = container.Resolve<ILayersService>();
            // The path must be given as the first argument; with no arguments, args[0] throws
            // IndexOutOfRangeException.
            var document = container.Resolve<IImageLoader>().LoadImage(args[0]);
            var token = CancellationToken.None;

            layers.AddAdjustmentLayerAfterCurrent(document, token);
            layers.SetCurrentLayerOpacity(document, 0.8, token);
            layers.SetBlendMode(document, document.CurrentLayer.ID, MiplBlendMode.Screen, token);
            layers.AddImageLayerAfterCurrent(document, document.Image, "Texture", args[0], token);
            layers.SetLayerName(document, document.CurrentLayer.ID, "Texture 1", token);
            // This toggles the enabled state of the bottom layer, whichever layer that is after
            // the adds above.
            layers.ChangeLayerEnabled(document, document.Layers.First().ID, token);
            // Wait blocks Main until the merge ends, so the lines printed below show the merged
            // layers.
            layers.MergeLayersAsync(document, true, token).Wait();

            Console.WriteLine($"Image: {document.Image.Width}x{document.Image.Height}");
            Console.WriteLine("Layers:");
            foreach (var layer in document.Layers)
            {
                Console.WriteLine($"  {layer.Name} ({layer.LayerType}, {layer.LayerEnabled}, opacity {layer.Opacity}, {layer.BlendMode})");
            }

            Console.WriteLine("History:");
            foreach (var step in container.Resolve<HistoryService>().Steps)
            {
                Console.WriteLine($"  {step}");
            }
        }
    }
}
