// Stand-in for the Forms Android renderer's drawing and touch: the phone's screen as text.
// All app work runs on one main thread, a SynchronizationContext pumped here. Once no work has
// been posted for a moment, the visible page is printed: a header with its type and title, then
// every visible text. Commands read one a line: tap TEXT, search TEXT, pinch SCALE, menu, back.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    public class TextScreen
    {
        readonly MainThread main = new MainThread();
        readonly HashSet<Page> shown = new HashSet<Page>();
        readonly HashSet<WebView> hooked = new HashSet<WebView>();
        Application app;

        public static void Run(Type activityType, TextReader input)
        {
            var screen = new TextScreen();
            SynchronizationContext.SetSynchronizationContext(screen.main);
            MessagingCenter.Subscribe<Page, AlertArguments>(screen, Page.AlertSignalName, (page, alert) =>
            {
                Console.WriteLine("alert: " + alert.Title + " | " + alert.Message);
                // Every alert is answered true at once here; on Android, DisplayAlert waits for
                // the user to pick a button.
                alert.SetResult(true);
            });
            try
            {
                var activity = (FormsAppCompatActivity)Activator.CreateInstance(activityType);
                activity.Create();
                screen.app = activity.Application;
                screen.app.SendStart();
                screen.Settle();
                string line;
                while ((line = input.ReadLine()) != null && screen.Command(line.Trim()))
                    screen.Settle();
            }
            finally
            {
                MessagingCenter.Unsubscribe<Page, AlertArguments>(screen, Page.AlertSignalName);
                SynchronizationContext.SetSynchronizationContext(null);
            }
        }

        static IEnumerable<Page> Shown(Page page) =>
            page is FlyoutPage flyout ? Shown(flyout.Flyout).Concat(Shown(flyout.Detail))
            : page is NavigationPage navigation ? Shown(navigation.CurrentPage)
            : new[] { page };

        static Page Visible(Page page) =>
            page is FlyoutPage flyout ? Visible(flyout.IsPresented ? flyout.Flyout : flyout.Detail)
            : page is NavigationPage navigation ? Visible(navigation.CurrentPage)
            : page;

        void Settle()
        {
            var changed = true;
            while (true)
            {
                if (main.RunNext(150))
                {
                    changed = true;
                    continue;
                }
                var now = Shown(app.MainPage).ToList();
                if (!shown.SetEquals(now))
                {
                    foreach (var page in shown.Except(now).ToList())
                        page.SendDisappearing();
                    foreach (var page in now.Except(shown))
                        Appear(page);
                    shown.Clear();
                    shown.UnionWith(now);
                    changed = true;
                    continue;
                }
                if (changed)
                    Print();
                changed = false;
                if (!main.Busy)
                    return;
            }
        }

        void Appear(Page page)
        {
            page.IsPlatformEnabled = true;
            foreach (var webView in Elements(page).Select(e => e.element).OfType<WebView>())
            {
                if (hooked.Add(webView))
                    ((IWebViewController)webView).EvaluateJavaScriptRequested += script =>
                    {
                        // The script is only printed and its result is null here; on Android the
                        // web view runs it and returns its value.
                        Console.WriteLine("js: " + script);
                        return Task.FromResult<string>(null);
                    };
            }
            page.SendAppearing();
        }

        void Print()
        {
            var page = Visible(app.MainPage);
            Console.WriteLine("== [" + page.GetType().Name + "] " + page.Title);
            foreach (var (_, text) in Elements(page).Where(e => !string.IsNullOrEmpty(e.text)))
                Console.WriteLine(text);
        }

        static List<(Element element, string text)> Elements(Element root)
        {
            var found = new List<(Element, string)>();
            void Collect(Element element)
            {
                if (element is VisualElement visual && !visual.IsVisible)
                    return;
                found.Add((element, Glyphs(TextOf(element))));
                var children = element is ListView list ? list.TemplatedItems.Cast<Element>() : ((IElementController)element).LogicalChildren;
                foreach (var child in children.ToList())
                    Collect(child);
            }
            Collect(root);
            return found;
        }

        static string TextOf(Element element)
        {
            switch (element)
            {
                case Label label when label.FormattedText != null:
                    return string.Concat(label.FormattedText.Spans.Select(s => s.Text));
                case Label label when label.TextType == TextType.Html && label.Text != null:
                    return WebUtility.HtmlDecode(Regex.Replace(label.Text, "<[^>]*>", ""));
                case Label label:
                    return label.Text;
                case Button button:
                    return button.Text;
                case SearchBar search:
                    return "[" + (string.IsNullOrEmpty(search.Text) ? search.Placeholder : search.Text) + "]";
                case WebView web:
                    return (web.Source as HtmlWebViewSource)?.Html;
                default:
                    return null;
            }
        }

        // Icon-font characters (Unicode private use area) print as their code point, like <e838>.
        static string Glyphs(string text) =>
            text == null ? null : Regex.Replace(text, "[\ue000-\uf8ff]", m => "<" + ((int)m.Value[0]).ToString("x4") + ">");

        bool Command(string line)
        {
            var space = line.IndexOf(' ');
            var verb = space < 0 ? line : line.Substring(0, space);
            var argument = space < 0 ? "" : line.Substring(space + 1);
            var elements = Elements(Visible(app.MainPage));
            switch (verb)
            {
                case "tap":
                    var hit = elements.FirstOrDefault(e => e.text == argument).element
                        ?? elements.FirstOrDefault(e => e.text != null && e.text.Contains(argument)).element;
                    if (hit == null || !Touch(hit))
                        Console.WriteLine("nothing to tap: " + argument);
                    return true;
                case "search":
                    var bar = elements.Select(e => e.element).OfType<SearchBar>().FirstOrDefault();
                    if (bar == null)
                    {
                        Console.WriteLine("no search bar");
                        return true;
                    }
                    bar.Text = argument;
                    ((ISearchBarController)bar).OnSearchButtonPressed();
                    return true;
                case "pinch":
                    foreach (var (element, _) in elements)
                    {
                        var pinch = (element as View)?.GestureRecognizers.OfType<PinchGestureRecognizer>().FirstOrDefault();
                        if (pinch == null)
                            continue;
                        pinch.SendPinchStarted(element, Point.Zero);
                        pinch.SendPinch(element, double.Parse(argument, System.Globalization.CultureInfo.InvariantCulture), Point.Zero);
                        pinch.SendPinchEnded(element);
                        return true;
                    }
                    Console.WriteLine("nothing takes a pinch");
                    return true;
                case "menu":
                    if (app.MainPage is FlyoutPage flyout)
                        flyout.IsPresented = true;
                    return true;
                case "back":
                    // An open flyout menu closes, as the drawer does; else the page takes it.
                    if (app.MainPage is FlyoutPage presented && presented.IsPresented)
                        presented.IsPresented = false;
                    else if (!app.MainPage.SendBackButtonPressed())
                    {
                        Console.WriteLine("(the app is closed)");
                        return false;
                    }
                    return true;
                default:
                    Console.WriteLine("commands: tap TEXT, search TEXT, pinch SCALE, menu, back");
                    return true;
            }
        }

        // The touch goes to the nearest element up the tree that takes it.
        static bool Touch(Element element)
        {
            for (; element != null; element = element.Parent)
            {
                var tap = (element as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault();
                if (tap != null)
                {
                    tap.SendTapped((View)element);
                    return true;
                }
                if (element is Button button)
                {
                    button.SendClicked();
                    return true;
                }
                if (element is Cell cell && cell.Parent is ListView list)
                {
                    list.NotifyRowTapped(list.TemplatedItems.IndexOf(cell), cell);
                    return true;
                }
            }
            return false;
        }

        sealed class MainThread : SynchronizationContext
        {
            readonly BlockingCollection<(SendOrPostCallback callback, object state)> work = new BlockingCollection<(SendOrPostCallback, object)>();
            int operations;

            // Pending async void methods (page appearing, taps) count as work still to come.
            public bool Busy => Volatile.Read(ref operations) > 0;

            public override void Post(SendOrPostCallback callback, object state) => work.Add((callback, state));
            public override void Send(SendOrPostCallback callback, object state) => callback(state);
            public override void OperationStarted() => Interlocked.Increment(ref operations);
            public override void OperationCompleted() => Interlocked.Decrement(ref operations);
            public override SynchronizationContext CreateCopy() => this;

            public bool RunNext(int millisecondsTimeout)
            {
                if (!work.TryTake(out var next, millisecondsTimeout))
                    return false;
                try
                {
                    next.callback(next.state);
                }
                catch (Exception e)
                {
                    // An exception thrown by posted work is printed and the loop goes on here; on
                    // Android an unhandled exception on the main thread would crash the app.
                    Console.Error.WriteLine("error: " + e);
                }
                return true;
            }
        }
    }
}
