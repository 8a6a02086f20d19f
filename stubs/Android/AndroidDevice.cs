// Stand-in for the Android device and its screen: runs the activity on the UI thread, shows the
// Forms pages as numbered text and takes the user's commands (a terminal, a pipe or a test).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Android.App;
using Android.Locations;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Xamarin.CommunityToolkit.UI.Views;

namespace Xamarin.Forms
{
    public sealed class AndroidDevice
    {
        private static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(500);
        private static readonly TimeSpan Longest = TimeSpan.FromSeconds(30);

        private readonly TextWriter _output;
        private readonly List<AlertArguments> _alerts = new List<AlertArguments>();
        private readonly List<(string Text, object Target)> _elements = new List<(string, object)>();
        private StringBuilder _transcript = new StringBuilder();
        private Application _application;
        private Activity _activity;
        private Page _shown;

        private AndroidDevice(TextWriter output)
        {
            _output = output;
        }

        public static AndroidDevice Current { get; private set; }

        /// <summary>True once the activity has finished: the app has closed.</summary>
        public bool Ended { get; private set; }

        public static AndroidDevice Start(Func<Activity> createActivity, TextWriter output)
        {
            var device = new AndroidDevice(output);
            Current = device;
            UiThread.Instance.Invoke(() =>
            {
                MessagingCenter.Subscribe<Page, AlertArguments>(device, Page.AlertSignalName, (page, alert) => device.OnAlert(alert));
                device._activity = createActivity();
                device._activity.Finished += (s, e) => device.Ended = true;
                // Only OnCreate runs; unlike Android, the activity never gets OnStart, OnResume or
                // any later lifecycle call.
                device._activity.PerformCreate(null);
            });
            device.Settle();
            return device;
        }

        internal void Load(Application application)
        {
            _application = application;
            Application.Current = application;
        }

        /// <summary>Runs one command and returns what the screen printed meanwhile: alerts, then the screen.</summary>
        public string Run(string line)
        {
            _transcript = new StringBuilder();
            var parts = (line ?? string.Empty).Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            var verb = parts.Length > 0 ? parts[0].ToLowerInvariant() : "show";
            var rest = parts.Length > 1 ? parts[1] : string.Empty;
            try
            {
                switch (verb)
                {
                    case "show": break;
                    case "tap": Interact(() => Tap(Find(rest))); break;
                    case "type": Interact(() => Type(rest)); break;
                    case "pick": Interact(() => Pick(rest)); break;
                    case "back": Interact(Back); break;
                    case "key" when rest == "back": Interact(() => _activity.OnBackPressed()); break;
                    case "ok": Interact(() => Answer(true)); break;
                    case "cancel": Interact(() => Answer(false)); break;
                    case "gps": LocationManager.Device.Enabled = rest == "on"; break;
                    case "wait": System.Threading.Thread.Sleep(TimeSpan.FromSeconds(double.Parse(rest, CultureInfo.InvariantCulture))); break;
                    default: Print($"? unknown command '{line}' (show, type N TEXT, tap N, pick N CHOICE, back, key back, ok, cancel, gps on|off, wait SECONDS, quit)"); break;
                }
            }
            catch (Exception e)
            {
                // An exception thrown by a handler is printed and the session goes on, whereas on
                // Android an unhandled exception on the UI thread ends the app.
                Print("? " + e.GetBaseException().Message);
            }
            Settle();
            if (Ended)
                Print("[device] the app has closed");
            else
                UiThread.Instance.Invoke(() => Print(Render()));
            return _transcript.ToString();
        }

        private void Print(string text)
        {
            lock (_output)
            {
                _output.WriteLine(text);
                _output.Flush();
            }
            _transcript.AppendLine(text);
        }

        private void Interact(Action action)
        {
            UiThread.Instance.Invoke(() =>
            {
                _activity.OnUserInteraction();
                action();
            });
        }

        /// <summary>
        /// Waits for the UI thread to settle, showing each page that comes to the top, and while the
        /// shown page's activity indicator runs with no alert open.
        /// </summary>
        private void Settle()
        {
            var until = DateTime.UtcNow + Longest;
            while (DateTime.UtcNow < until)
            {
                UiThread.Instance.WaitIdle(Quiet, Longest);
                bool changed = false, busy = false;
                UiThread.Instance.Invoke(() =>
                {
                    changed = UpdateShown();
                    busy = _alerts.Count == 0 && _shown != null && Descendants(_shown).OfType<ActivityIndicator>().Any(a => a.IsRunning);
                });
                if (!changed && !busy)
                    return;
                if (busy)
                    System.Threading.Thread.Sleep(50);
            }
        }

        private bool UpdateShown()
        {
            var main = _application?.MainPage;
            if (main == null)
                return false;
            var roots = new List<Page> { main };
            roots.AddRange(main.Navigation.ModalStack);
            foreach (var root in roots)
            {
                root.IsPlatformEnabled = true;
                if (root is NavigationPage navigationPage)
                    foreach (var page in navigationPage.Navigation.NavigationStack)
                        page.IsPlatformEnabled = true;
            }
            var top = roots[roots.Count - 1];
            while (top is NavigationPage navigation && navigation.CurrentPage != null)
                top = navigation.CurrentPage;
            if (top == _shown)
                return false;
            ((IPageController)_shown)?.SendDisappearing();
            _shown = top;
            ((IPageController)top).SendAppearing();
            return true;
        }

        private void OnAlert(AlertArguments alert)
        {
            if (Current != this)
                return;
            _alerts.Add(alert);
            Print($"[alert] {alert.Title}: {alert.Message}  {Buttons(alert)}");
        }

        private static string Buttons(AlertArguments alert) => alert.Accept == null ? $"[{alert.Cancel}]" : $"[{alert.Accept}] [{alert.Cancel}]";

        private void Answer(bool ok)
        {
            if (_alerts.Count == 0)
                throw new InvalidOperationException("No alert is open.");
            var alert = _alerts[_alerts.Count - 1];
            _alerts.RemoveAt(_alerts.Count - 1);
            alert.SetResult(ok && alert.Accept != null);
        }

        #region Screen

        private string Render()
        {
            _elements.Clear();
            var screen = new StringBuilder();
            var page = _shown;
            if (page == null)
                return "(blank screen)";
            var navigationPage = page.Parent as NavigationPage;
            bool canGoBack = navigationPage != null && navigationPage.Navigation.NavigationStack.Count > 1;
            screen.AppendLine($"=== {page.Title ?? page.GetType().Name}{(canGoBack ? "   (< back)" : string.Empty)}");
            var lines = new List<string>();
            if (navigationPage != null && NavigationPage.GetTitleView(page) is View titleView)
                Walk(titleView, lines);
            if (page is ContentPage contentPage && contentPage.Content != null)
                Walk(contentPage.Content, lines);
            foreach (var item in page.ToolbarItems.Where(t => !string.IsNullOrEmpty(t.Text)))
                lines.Add(Add("{" + item.Text + "}", item));
            foreach (var line in lines)
                screen.AppendLine(line);
            foreach (var alert in _alerts)
                screen.AppendLine($"[alert] {alert.Title}: {alert.Message}  {Buttons(alert)}");
            return screen.ToString().TrimEnd();
        }

        private string Add(string text, object target)
        {
            _elements.Add((text, target));
            return $"{_elements.Count,3}. {text}";
        }

        private void Walk(Element element, List<string> lines)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            string disabled = element is VisualElement v && !v.IsEnabled ? " (disabled)" : string.Empty;
            switch (element)
            {
                case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                    lines.Add(Add(Texts(view), view));
                    return;
                case Label label:
                    var text = Clean(label.Text ?? label.FormattedText?.ToString());
                    if (!string.IsNullOrWhiteSpace(text))
                        lines.Add(Add(text, label));
                    return;
                case Entry entry:
                    var shown = entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text;
                    var red = entry.TextColor.R > 0.8 && entry.TextColor.G < 0.5 ? " (red)" : string.Empty;
                    lines.Add(Add($"[{entry.Placeholder}: {shown}]{red}{disabled}", entry));
                    return;
                case SearchBar searchBar:
                    lines.Add(Add($"[{searchBar.Placeholder}: {searchBar.Text}]", searchBar));
                    return;
                case Button button:
                    lines.Add(Add($"({button.Text}){disabled}", button));
                    return;
                case ImageButton imageButton:
                    lines.Add(Add($"(image button {(imageButton.Source as FileImageSource)?.File})", imageButton));
                    return;
                case Picker picker:
                    lines.Add(Add($"<{picker.Title}: {(picker.SelectedIndex >= 0 ? picker.Items[picker.SelectedIndex] : string.Empty)}>{disabled}", picker));
                    return;
                case DatePicker datePicker:
                    lines.Add(Add($"<date: {datePicker.Date:yyyy-MM-dd}>{disabled}", datePicker));
                    return;
                case Image image:
                    if (image.Source is StreamImageSource)
                        lines.Add(Add("[image]", image));
                    return;
                case CarouselView carousel:
                    int count = (carousel.ItemsSource as ICollection)?.Count ?? 0;
                    lines.Add(Add($"carousel: {count} images, showing {(count == 0 ? 0 : carousel.Position + 1)}", carousel));
                    return;
                case BadgeView badge:
                    lines.Add(Add($"badge: {badge.Text}", badge));
                    break;
                case ListView listView:
                    WalkList(listView, lines);
                    return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren)
                Walk(child, lines);
        }

        private void WalkList(ListView listView, List<string> lines)
        {
            if (((IListViewController)listView).HeaderElement is View header)
                Walk(header, lines);
            var items = ((ITemplatedItemsView<Cell>)listView).TemplatedItems;
            for (int i = 0; i < items.Count; i++)
            {
                var cell = items[i];
                var text = cell is ViewCell viewCell ? Texts(viewCell.View) : cell.ToString();
                var frame = cell is ViewCell withView ? Descendants(withView.View).OfType<Frame>().FirstOrDefault() : null;
                var color = frame == null ? string.Empty : frame.BackgroundColor == Color.Aqua ? " (aqua)" : frame.BackgroundColor == Color.White ? " (white)" : string.Empty;
                lines.Add(Add($"row: {text}{color}", (listView, i, cell)));
            }
        }

        private static IEnumerable<Element> Descendants(Element element)
        {
            yield return element;
            foreach (var child in ((IElementController)element).LogicalChildren)
                foreach (var descendant in Descendants(child))
                    yield return descendant;
        }

        private static string Texts(View view)
        {
            var texts = Descendants(view).Where(e => !(e is VisualElement v) || v.IsVisible).Select(e => e switch
            {
                Label label => Clean(label.Text),
                Image image when image.Source is StreamImageSource => "[image]",
                _ => null
            }).Where(t => !string.IsNullOrWhiteSpace(t));
            return string.Join(" | ", texts);
        }

        /// <summary>Leaves out the icon glyphs of the icon font.</summary>
        private static string Clean(string text) =>
            text == null ? null : new string(text.Where(c => c < '\uE000' || c > '\uF8FF').ToArray()).Trim();

        #endregion

        #region Commands

        private object Find(string reference)
        {
            if (int.TryParse(reference, out int number) && number >= 1 && number <= _elements.Count)
                return _elements[number - 1].Target;
            var found = _elements.FirstOrDefault(e => Clean(e.Text.Trim('(', ')', '{', '}')).Equals(reference, StringComparison.OrdinalIgnoreCase));
            if (found.Target == null)
                found = _elements.FirstOrDefault(e => e.Text.IndexOf(reference, StringComparison.OrdinalIgnoreCase) >= 0);
            return found.Target ?? throw new InvalidOperationException($"Nothing on the screen is '{reference}'.");
        }

        private void Tap(object target)
        {
            switch (target)
            {
                case VisualElement element when !element.IsEnabled:
                    throw new InvalidOperationException("That is disabled.");
                // Only Clicked is raised here, while a real tap on a Forms button on Android also
                // raises Pressed and Released first.
                case Button button:
                    ((IButtonController)button).SendClicked();
                    break;
                case ImageButton imageButton:
                    ((IButtonController)imageButton).SendClicked();
                    break;
                case ToolbarItem toolbarItem:
                    ((IMenuItemController)toolbarItem).Activate();
                    break;
                case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault() is TapGestureRecognizer tap:
                    tap.SendTapped(view);
                    break;
                case ValueTuple<ListView, int, Cell> row:
                    var gesture = row.Item3 is ViewCell viewCell ? Descendants(viewCell.View).OfType<View>().FirstOrDefault(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any()) : null;
                    if (gesture != null)
                        Tap(gesture);
                    else
                        row.Item1.NotifyRowTapped(row.Item2, row.Item3);
                    break;
                default:
                    throw new InvalidOperationException("That can't be tapped.");
            }
        }

        private void Type(string rest)
        {
            var parts = rest.Split(' ', 2);
            var text = parts.Length > 1 ? parts[1] : string.Empty;
            switch (Find(parts[0]))
            {
                case VisualElement element when !element.IsEnabled:
                    throw new InvalidOperationException("That is disabled.");
                case InputView input:
                    // The whole text is set at once with no focus or keyboard, so Focused,
                    // Unfocused and Completed never fire as they do when typing on a device;
                    // TextChanged still fires from the property change.
                    input.Text = text;
                    break;
                case DatePicker datePicker:
                    datePicker.Date = DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    break;
                default:
                    throw new InvalidOperationException("That takes no typing.");
            }
        }

        private void Pick(string rest)
        {
            var parts = rest.Split(' ', 2);
            if (!(Find(parts[0]) is Picker picker) || !picker.IsEnabled)
                throw new InvalidOperationException("That is no picker that can be used.");
            int index = picker.Items.IndexOf(parts.Length > 1 ? parts[1] : string.Empty);
            if (index < 0)
                throw new InvalidOperationException($"The choices are: {string.Join(", ", picker.Items)}");
            // The choice is set directly, without the selection dialog a real picker opens on
            // Android.
            picker.SelectedIndex = index;
        }

        /// <summary>The navigation bar's back arrow: pops the NavigationPage the shown page is in.</summary>
        private void Back()
        {
            if (!(_shown?.Parent is NavigationPage navigationPage) || navigationPage.Navigation.NavigationStack.Count < 2)
                throw new InvalidOperationException("There is no back arrow on this page.");
            navigationPage.PopAsync();
        }

        #endregion
    }
}
