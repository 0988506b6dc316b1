// The user's hands: each command acts on the current page the way a touch or a key would.
// Runs on the main thread. A command that cannot be done (no such element, no alert open)
// throws DeviceError, which the phone prints; anything else thrown came from the app.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using LanriZo.Plumbing.Services;

namespace LanriZo.DeviceStandIn
{
    public sealed class DeviceError : Exception
    {
        public DeviceError(string message) : base(message) { }
    }

    sealed class Commands
    {
        readonly Application app;
        readonly Renderer renderer;

        public Commands(Application app, Renderer renderer)
        {
            this.app = app;
            this.renderer = renderer;
        }

        Page Page => Screen.CurrentPage(app) ?? throw new DeviceError("no page is shown");

        public void Execute(string line)
        {
            var (verb, rest) = Split(line.Trim());
            verb = verb.ToLowerInvariant();
            if (renderer.Alerts.Count > 0 && verb is "type" or "tap" or "pick" or "select" or "menu" or "swipe")
                throw new DeviceError("an alert is open and covers the page: answer it first");
            switch (verb)
            {
                case "show": case "quit": break;
                case "type": { var (name, text) = Split(rest); Type(Need(name, false), text); break; }
                case "tap": Tap(Need(rest, true)); break;
                case "pick": { var (name, choice) = Split(rest); Pick(Need(name, false), choice); break; }
                case "select": { var (name, choice) = Split(rest); Select(Need(name, false), choice); break; }
                case "menu": Menu(rest); break;
                case "back": Back(); break;
                case "swipe": Swipe(rest.ToLowerInvariant()); break;
                case "answer": Answer(rest); break;
                case "link": MessagingCenter.Send<IMessageSender, string>(LinkSender.Instance, MessagesConstant.LinkMessage, rest); break;
                case "photo": Photo(rest); break;
                default: throw new DeviceError("unknown command; commands: show, type NAME TEXT, tap NAME|TEXT, pick NAME INDEX|TEXT, " +
                    "select NAME INDEX|TEXT, menu TITLE, back, swipe left|right, answer BUTTON, link PATH, photo FILE, quit");
            }
        }

        static (string first, string rest) Split(string s)
        {
            int space = s.IndexOf(' ');
            return space < 0 ? (s, "") : (s.Substring(0, space), s.Substring(space + 1));
        }

        Element Need(string name, bool byText)
        {
            if (name.Length == 0) throw new DeviceError("which element?");
            return Tree.Find(Page, name, byText) ?? throw new DeviceError($"nothing visible named '{name}'" + (byText ? " or showing that text" : ""));
        }

        static void Type(Element e, string text)
        {
            var property = FindProperty(e, "TextProperty") ?? throw new DeviceError($"{e.GetType().Name} takes no text");
            var ve = (VisualElement)e;
            if (!ve.IsEnabled) throw new DeviceError($"{e.StyleId} is disabled");
            if (e is InputView { MaxLength: var max } && max >= 0 && text.Length > max)
                text = text.Substring(0, max);
            // The text is set in one SetValueFromRenderer call between Focus and Unfocus, so
            // TextChanged fires once with the whole text rather than once per keystroke as on a
            // phone keyboard.
            ve.Focus();
            ((IElementController)e).SetValueFromRenderer(property, text);
            ve.Unfocus();
        }

        static void Tap(Element e)
        {
            // A disabled control throws DeviceError here, whereas on a device a touch on it is
            // simply ignored.
            if (e is VisualElement { IsEnabled: false }) throw new DeviceError($"'{e.StyleId ?? Tree.TextOf(e)}' is disabled");
            switch (e)
            {
                case Button b: b.SendClicked(); return;
                case ImageButton ib: ib.SendClicked(); return;
                case ToolbarItem t: ((IMenuItemController)t).Activate(); return;
                case Switch s: ((IElementController)s).SetValueFromRenderer(Switch.IsToggledProperty, !s.IsToggled); return;
                case CheckBox c: ((IElementController)c).SetValueFromRenderer(CheckBox.IsCheckedProperty, !c.IsChecked); return;
            }
            // Its own gestures or Clicked-like events, then a child's (custom controls), then an ancestor's
            // (a label inside a tappable frame): the first that reacts takes the tap.
            var candidates = new[] { e }
                .Concat(Tree.Visible(e, rows: false).Skip(1).Select(x => x.element))
                .Concat(Tree.Ancestors(e));
            foreach (var c in candidates)
                if (TryTap(c)) return;
            throw new DeviceError($"nothing reacts to a tap on '{e.StyleId ?? Tree.TextOf(e)}'");
        }

        static bool TryTap(Element e)
        {
            if (e is Button or ImageButton) { Tap(e); return true; }
            if (e is View view)
            {
                var taps = view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                foreach (var tap in taps) tap.SendTapped(view);
                if (taps.Count > 0) return true;
            }
            foreach (var name in new[] { "Clicked", "Tapped", "Action", "Click", "Tap" })
                if (Events.TryRaise(e, name)) return true;
            return false;
        }

        static void Pick(Element e, string choice)
        {
            switch (e)
            {
                case Picker p:
                    int index = Index(choice, p.Items.Count, i => p.Items[i]);
                    // The index is written directly between Focus and Unfocus; no list of choices
                    // is shown for a person to scroll through, as a device picker would show.
                    p.Focus();
                    ((IElementController)p).SetValueFromRenderer(Picker.SelectedIndexProperty, index);
                    p.Unfocus();
                    break;
                case DatePicker d:
                    if (!DateTime.TryParse(choice, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                        throw new DeviceError("give the date as yyyy-MM-dd");
                    d.Focus();
                    ((IElementController)d).SetValueFromRenderer(DatePicker.DateProperty, date);
                    d.Unfocus();
                    break;
                default: throw new DeviceError($"{e.GetType().Name} is not a picker");
            }
        }

        static void Select(Element e, string choice)
        {
            if (e is not ListView list) throw new DeviceError($"{e.GetType().Name} is not a list");
            var rows = Tree.Rows(list).ToList();
            list.NotifyRowTapped(Index(choice, rows.Count, i => Tree.RowText(rows[i])), null);
        }

        /// <summary>A number is an index; anything else is matched against the texts (exact, then contained).</summary>
        static int Index(string choice, int count, Func<int, string> textAt)
        {
            if (int.TryParse(choice, out int n))
                return n >= 0 && n < count ? n : throw new DeviceError($"index {n} is out of 0..{count - 1}");
            var texts = Enumerable.Range(0, count).Select(i => textAt(i) ?? "").ToList();
            int hit = texts.FindIndex(t => string.Equals(t.Trim(), choice.Trim(), StringComparison.OrdinalIgnoreCase));
            if (hit < 0) hit = texts.FindIndex(t => t.Contains(choice.Trim(), StringComparison.OrdinalIgnoreCase));
            return hit >= 0 ? hit : throw new DeviceError($"no '{choice}' among: {string.Join(", ", texts)}");
        }

        /// <summary>Opens the side menu and taps the row with that title.</summary>
        void Menu(string title)
        {
            if (app.MainPage is not MasterDetailPage md) throw new DeviceError("the app shows no side menu");
            var list = md.Master?.GetType().GetProperty("MenuItemsListView")?.GetValue(md.Master) as ListView
                ?? throw new DeviceError("the menu page has no MenuItemsListView");
            var titles = Tree.Items(list).Cast<object>().Select(i => i?.GetType().GetProperty("Title")?.GetValue(i) as string ?? i?.ToString()).ToList();
            int index = titles.FindIndex(t => string.Equals(t, title.Trim(), StringComparison.OrdinalIgnoreCase));
            if (index < 0) throw new DeviceError($"no menu row '{title}' among: {string.Join(", ", titles)}");
            ((IElementController)md).SetValueFromRenderer(MasterDetailPage.IsPresentedProperty, true);
            list.NotifyRowTapped(index, null);
        }

        void Back()
        {
            if (renderer.Alerts.Count > 0)   // back cancels an open alert, as on Android
            {
                Answer(renderer.Alerts[0].Cancel);
                return;
            }
            var top = app.MainPage.Navigation.ModalStack.LastOrDefault() ?? app.MainPage;
            if (!top.SendBackButtonPressed())
                Phone.Print("[device] back at the root: the app would go to the background");
        }

        void Swipe(string direction)
        {
            var name = direction switch { "left" => "SwipeLeft", "right" => "SwipeRight", _ => throw new DeviceError("swipe left or swipe right") };
            // SwipeLeft or SwipeRight is raised on each visible element that declares that event
            // until one has a listener, with no touch position, whereas a real swipe reaches only
            // the view under the finger.
            var targets = Tree.Visible(Page, rows: false).Select(x => x.element).Where(e => e.GetType().GetEvent(name) != null).ToList();
            if (targets.Count == 0) throw new DeviceError("nothing on this page takes a swipe");
            if (!targets.Any(e => Events.TryRaise(e, name)))
                Phone.Print("[device] the swipe did nothing: no handler listens");
        }

        void Answer(string button)
        {
            var alert = renderer.Alerts.FirstOrDefault() ?? throw new DeviceError("no alert is open");
            bool accept = string.Equals(alert.Accept, button.Trim(), StringComparison.OrdinalIgnoreCase);
            if (!accept && !string.Equals(alert.Cancel, button.Trim(), StringComparison.OrdinalIgnoreCase))
                throw new DeviceError($"the alert's buttons are: {string.Join(", ", new[] { alert.Accept, alert.Cancel }.Where(b => b != null))}");
            renderer.Alerts.Remove(alert);
            alert.SetResult(accept);
        }

        static void Photo(string file)
        {
            var path = Path.GetFullPath(file.Trim());
            if (!File.Exists(path)) throw new DeviceError($"no file {path}");
            // No gallery is opened; the file is only stored for the app's next media pick to
            // return.
            MediaImplementation.OfferedFile = path;
            Phone.Print($"[photos] the next pick gets {path}");
        }

        static BindableProperty FindProperty(Element e, string field)
        {
            for (var t = e.GetType(); t != null; t = t.BaseType)
                if (t.GetField(field, BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly)?.GetValue(null) is BindableProperty p)
                    return p;
            return null;
        }
    }
}
