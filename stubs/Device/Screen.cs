// The screen as text: which page is on top, and what a user sees on it.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace LanriZo.DeviceStandIn
{
    static class Screen
    {
        /// <summary>The top modal page if any, else the main page, down to the page actually shown.</summary>
        public static Page CurrentPage(Application app)
        {
            var main = app.MainPage;
            if (main == null) return null;
            return Shown(main.Navigation.ModalStack.LastOrDefault() ?? main);
        }

        static Page Shown(Page page) => page switch
        {
            MasterDetailPage md when md.IsPresented && md.Master != null => Shown(md.Master),
            MasterDetailPage md when md.Detail != null => Shown(md.Detail),
            NavigationPage nav when nav.CurrentPage != null => Shown(nav.CurrentPage),
            MultiPage<Page> tabs when tabs.CurrentPage != null => Shown(tabs.CurrentPage),
            _ => page,
        };

        public static string Show(Application app, IEnumerable<AlertArguments> alerts)
        {
            var text = new StringBuilder();
            var page = CurrentPage(app);
            text.Append($"== {page?.GetType().Name} \"{page?.Title}\"");
            if (app.MainPage is MasterDetailPage { IsPresented: true }) text.Append(" (menu open)");
            text.AppendLine(" ==");
            if (page == null) return text.ToString();
            foreach (var item in Tree.ToolbarItems(page))
                text.AppendLine($"  [toolbar] {item.Text}");
            var depthOf = new Dictionary<Element, int> { [page] = 0 };
            foreach (var (e, _) in Tree.Visible(page, rows: false).Skip(1))
            {
                int depth = depthOf.TryGetValue(e.Parent, out var d) ? d : 0;
                var line = Describe(e);
                if (line != null)
                {
                    depth++;
                    text.Append(' ', 2 * depth).AppendLine(line);
                    if (e is ListView list)
                        foreach (var row in ListRows(list))
                            text.Append(' ', 2 * depth + 2).AppendLine(row);
                }
                depthOf[e] = depth;
            }
            foreach (var a in alerts)
                text.AppendLine($"  [alert] \"{a.Title}\": \"{a.Message}\" " +
                    (a.Accept != null ? $"[{a.Accept}] " : "") + $"[{a.Cancel}]");
            return text.ToString();
        }

        /// <summary>One line for an element that has a name or shows something; null for the rest.</summary>
        static string Describe(Element e)
        {
            string detail = e switch
            {
                Entry en => Quote(en.IsPassword ? new string('*', en.Text?.Length ?? 0) : en.Text) + Placeholder(en.Placeholder),
                Editor ed => Quote(ed.Text) + Placeholder(ed.Placeholder),
                SearchBar sb => Quote(sb.Text) + Placeholder(sb.Placeholder),
                Picker p => (p.SelectedIndex >= 0 ? Quote(p.Items[p.SelectedIndex]) : "(none)")
                    + (string.IsNullOrEmpty(p.Title) ? "" : $" title \"{p.Title}\"") + $" of [{string.Join(", ", p.Items)}]",
                DatePicker dp => dp.Date.ToString("yyyy-MM-dd"),
                Switch s => s.IsToggled ? "on" : "off",
                CheckBox c => c.IsChecked ? "checked" : "unchecked",
                Slider sl => sl.Value.ToString(),
                Stepper st => st.Value.ToString(),
                ActivityIndicator ai => ai.IsRunning ? "(busy)" : null,
                ListView lv => $"({Tree.Items(lv).Count} rows)",
                Image i => Tree.SourceName(i.Source),
                ImageButton ib => Tree.SourceName(ib.Source),
                WebView w => (w.Source as UrlWebViewSource)?.Url ?? "(html)",
                LanriZo.Views.Controls.ExtendedVideoPlayer v => $"{v.PlayerAction} at {v.Seek}",   // what the player renderer is told
                _ => Tree.TextOf(e) is { } t && t.Trim().Length > 0 ? Quote(t) : null,
            };
            if (detail == null && string.IsNullOrEmpty(e.StyleId))
                return null;
            var line = e.GetType().Name + (string.IsNullOrEmpty(e.StyleId) ? "" : " " + e.StyleId);
            if (detail != null) line += " " + detail;
            if (e is VisualElement { IsEnabled: false }) line += " (disabled)";
            return line;
        }

        static IEnumerable<string> ListRows(ListView list)
        {
            var rows = Tree.Rows(list).ToList();
            for (int i = 0; i < rows.Count && i < 40; i++)
                yield return $"[{i}] {Tree.RowText(rows[i])}";
            if (rows.Count > 40)
                yield return $"... {rows.Count - 40} more";
        }

        static string Quote(string s) => "\"" + (s ?? "").Replace("\n", "\\n") + "\"";
        static string Placeholder(string p) => string.IsNullOrEmpty(p) ? "" : $" placeholder \"{p}\"";
    }
}
