using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using ValraNix.Models;
using ValraNix.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace ValraNix.Tests
{
    // Each test starts the app as the launcher does and drives it through the text screen.
    // Application.Current, DependencyService and Preferences are process-wide: the tests of this
    // class run one after another.
    public class AppTests
    {
        /// <summary>
        /// Loopback port 9, where nothing is expected to listen. The agenda fetch fails unless a
        /// test serves the page itself.
        /// </summary>
        const string Unreachable = "http://127.0.0.1:9/";

        // A new phone each test: no preferences, and a DataStore read anew as a new process would.
        public AppTests()
        {
            Preferences.Clear();
            DependencyService.RegisterSingleton<IDataStore<Item>>(new DataStore());
        }

        /// <summary>
        /// The Android version and agenda address are set for the code that reads them. Input lines
        /// are the screen commands; stdout is captured as the screen and stderr as errors.
        /// </summary>
        static (string screen, string errors) Run(string input, string android = "11", string bizouk = Unreachable)
        {
            Environment.SetEnvironmentVariable("ANDROID_VERSION", android);
            Environment.SetEnvironmentVariable("BIZOUK_URL", bizouk);
            var (output, errors) = (new StringWriter(), new StringWriter());
            var (oldOut, oldError) = (Console.Out, Console.Error);
            Console.SetOut(output);
            Console.SetError(errors);
            // Console is restored in finally, so a failing start does not leave later tests
            // writing into this run's buffers.
            try
            {
                Launcher.Program.Start(new StringReader(input));
            }
            finally
            {
                Console.SetOut(oldOut);
                Console.SetError(oldError);
            }
            return (output.ToString(), errors.ToString());
        }

        /// <summary>
        /// The last printed screen, from its final "== [" header to the end. Throws when nothing
        /// was printed.
        /// </summary>
        static string Last(string screen) => screen.Substring(screen.LastIndexOf("== ["));

        [Theory]
        [InlineData("12", true)]
        [InlineData("11", false)]
        public void Start_RegistersTheLicenceStartsAppCenterAndShowsTheSplashFromAndroid12(string android, bool splash)
        {
            // Empty input: the app starts, settles and closes, so only start-up output is checked.
            var (screen, errors) = Run("", android);

            Assert.Contains("licence key refused", errors);
            Assert.Contains("appcenter: started Analytics, Crashes", errors);
            Assert.Equal(splash, screen.StartsWith("== [SplashPage]"));
            Assert.StartsWith("== [ItemsPage] Tous les cantiques", Last(screen));
        }

        [Fact]
        public void Menu_OpensEveryPage()
        {
            var screen = Run("menu\ntap Mes cantiques favoris\nmenu\ntap L'agenda\nmenu\ntap À propos\nmenu\ntap Tous les cantiques").screen;

            Assert.Contains("== [MenuPage] Menu\nTous les cantiques\nMes cantiques favoris\nL'agenda des Chantés Nwel\nDésactiver le mode nuit\nÀ propos", screen);
            Assert.Contains("== [ItemsPage] Mes cantiques favoris", screen);
            Assert.Contains("== [EventsPage]", screen);
            Assert.Contains("== [AboutPage] À propos", screen);
            Assert.StartsWith("== [ItemsPage] Tous les cantiques", Last(screen));
        }

        [Fact]
        public void About_ShowsTitleAndText()
        {
            Assert.Equal("== [AboutPage] À propos\nChanté Nwel par Cytezo 2.0\nCette application vous est offerte par Cytezo.\n", Last(Run("menu\ntap À propos").screen));
        }

        [Fact]
        public void AllCarols_ListsPageTitleAndMarkOfEveryCarol()
        {
            var screen = Run("").screen;

            // Per the favourite tests, <e83a> is the star of an unmarked carol and <e838> that of
            // a marked one.
            Assert.Contains("3\nIl est né le divin Enfant\n<e83a>\n5\nLes anges dans nos campagnes\n<e83a>", screen);
            Assert.Contains("14\nVenez, divin Messie\n<e83a>", screen);
        }

        [Theory]
        [InlineData("8", "Minuit, chrétiens")]
        [InlineData("ANGES", "Les anges dans nos campagnes")]
        [InlineData("musettes", "Il est né le divin Enfant")]
        public void Search_ByPageTitleOrLyrics(string needle, string found)
        {
            var last = Last(Run("search " + needle).screen);

            Assert.Contains(found, last);
            Assert.DoesNotContain("Venez, divin Messie", last);
        }

        [Fact]
        public void Search_WithoutMatch_ShowsTheNoResultIconAndText()
        {
            var last = Last(Run("search cornemuse").screen);

            Assert.Contains("<e811>\nAucun cantique ne correspond à votre recherche.", last);
            Assert.DoesNotContain("Minuit", last);
        }

        [Fact]
        public void ViewMode_SwitchesBetweenGridAndList_AndIsRememberedPerList()
        {
            // Tapping <e8ef> switches to the grid, whose cells show <e8f0> and "p. N". The
            // favourites list keeps its own mode, so it still shows <e8ef>.
            var screen = Run("tap <e8ef>\nmenu\ntap Mes cantiques favoris").screen;
            Assert.Contains("<e8f0>\nIl est né le divin Enfant\np. 3", screen);
            Assert.Contains("[ItemsPage] Mes cantiques favoris\n[N° de page, titre, mots-clés]\n<e8ef>", screen);

            // A second run in the same test keeps Preferences, as a restarted app would, so the
            // grid comes back.
            var again = Run("").screen;
            Assert.Contains("<e8f0>\nIl est né le divin Enfant\np. 3", again);
            Assert.Contains("3\nIl est né le divin Enfant\n<e83a>", Last(Run("tap <e8f0>").screen));
        }

        [Fact]
        public void Favorites_AreMarkedListedKeptAndUnmarked()
        {
            var screen = Run("search Minuit\ntap <e83a>\nmenu\ntap Mes cantiques favoris").screen;
            Assert.Contains("8\nMinuit, chrétiens\n<e838>", screen);
            Assert.Contains("[ItemsPage] Mes cantiques favoris\n[N° de page, titre, mots-clés]\n<e8ef>\n8\nMinuit, chrétiens\n<e838>", Last(screen));

            // A new DataStore reads the saved favourites as a new process would, so this checks
            // what was persisted.
            Assert.Equal(new[] { 8 }, new DataStore().GetFavoritesItems().Select(item => item.Page));

            var last = Last(Run("menu\ntap Mes cantiques favoris\ntap <e838>").screen);
            Assert.Contains("<e83a>\nAucun cantique favori pour l'instant", last);
            Assert.DoesNotContain("Minuit", last);
            Assert.Empty(new DataStore().GetFavoritesItems());
        }

        [Fact]
        public void Reading_ShowsTheCarolAndItsStar_ZoomsWithinBounds_AndSearchesBackInTheList()
        {
            var screen = Run("tap Les anges dans nos campagnes\ntap <e83a>\npinch 1.5\npinch 1.5\npinch 0.1\npinch 1.5\nsearch Venez").screen;

            Assert.Contains("== [ItemDetailPage] Les anges dans nos campagnes", screen);
            Assert.Contains("<html><body style=\"background-color:#0B0B2E;color:#FFFFFF\"><p>Les anges dans nos campagnes<br>", screen);
            Assert.Contains("<e838>\n<html>", screen);
            // Each zoom script carries the percentage as its second quoted value, and repeats are
            // dropped. Pinches of 1.5, 1.5, 0.1, 1.5 from 100% give 150%, 200% (225% capped), 100%
            // (20% raised), 150%.
            var zooms = screen.Split('\n').Where(line => line.StartsWith("js: ")).Select(line => line.Split('\'')[3]).ToList();
            Assert.Equal(new[] { "100%", "150%", "200%", "100%", "150%" }, zooms.Where((zoom, i) => i == 0 || zoom != zooms[i - 1]));
            Assert.StartsWith("== [ItemsPage] Tous les cantiques\n[Venez]\n<e8ef>\n14\nVenez, divin Messie", Last(screen));

            // The zoom is remembered, so the next run opens a carol at 150%.
            Assert.Contains("webkitTextSizeAdjust= '150%'", Run("tap Minuit").screen);
        }

        [Fact]
        public void NightMode_SwitchesOpenPagesAndTheMenuLabel_AndIsRemembered()
        {
            var screen = Run("tap Minuit\nmenu\ntap Désactiver le mode nuit\nmenu").screen;

            Assert.Contains("background-color:#0B0B2E;color:#FFFFFF", screen);
            Assert.Contains("[ItemDetailPage] Minuit, chrétiens\n[N° de page, titre, mots-clés]\n<e83a>\n<html><body style=\"background-color:#FFFFFF;color:#1A1A1A\">", screen);
            Assert.Contains("Activer le mode nuit", Last(screen));

            Assert.Contains("background-color:#FFFFFF;color:#1A1A1A", Run("tap Minuit").screen);
        }

        [Fact]
        public async Task Agenda_ListsTheEvents_AndOpensTheTappedOne()
        {
            var page = Path.Combine(Root(), "stubs", "bizouk", "index.html");
            var port = FreePort();
            using var server = new HttpListener();
            server.Prefixes.Add($"http://127.0.0.1:{port}/");
            server.Start();
            // Serves one request only: the single agenda fetch this run makes.
            var serving = Task.Run(async () =>
            {
                var context = await server.GetContextAsync();
                var body = File.ReadAllBytes(page);
                await context.Response.OutputStream.WriteAsync(body);
                context.Response.Close();
            });

            var screen = Run("menu\ntap L'agenda\ntap Lamentin", bizouk: $"http://127.0.0.1:{port}/").screen;
            // Awaited so that a failure in the server task fails the test.
            await serving;

            Assert.Contains("Sam. 19 déc. | 19h30\nPlace de la Mairie, Sainte-Anne\nhttps://www.bizouk.com/evenements/chante-nwel-sainte-anne\nChanté Nwel du quartier, entrée libre", screen);
            Assert.Contains("Mer. 23 déc. | 20h00\nJardin de Balata, Fort-de-France", screen);
            Assert.Contains("browser: https://www.bizouk.com/evenements/chante-nwel-lamentin\n", screen);
        }

        [Fact]
        public void Agenda_WhenTheFetchFails_ShowsTheAlertAndGoesOn()
        {
            var screen = Run("menu\ntap L'agenda\nmenu\ntap À propos").screen;

            Assert.Contains("alert: Erreur | Une erreur est survenue lors de la récupération des évènements.", screen);
            Assert.StartsWith("== [AboutPage] À propos", Last(screen));
        }

        /// <summary>
        /// Binding port 0 makes the OS pick a free loopback port, which is released for the
        /// HttpListener.
        /// </summary>
        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Walks up from the test binaries to the first folder holding stubs. Throws once it passes
        /// the filesystem root, where GetDirectoryName gives null.
        /// </summary>
        static string Root()
        {
            var directory = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(directory, "stubs")))
                directory = Path.GetDirectoryName(directory);
            return directory;
        }
    }
}
