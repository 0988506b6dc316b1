// Walking the elements of a page the way a user sees them: logical children (control templates
// included), the rows of lists, only what is visible; and finding an element by x:Name or by text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace LanriZo.DeviceStandIn
{
    static class Tree
    {
        public static IEnumerable<Element> Children(Element e) => ((IElementController)e).LogicalChildren;

        /// <summary>Every element under root, root included, visible or not (list rows excluded).</summary>
        public static IEnumerable<Element> All(Element root) =>
            new[] { root }.Concat(Children(root).SelectMany(All));

        /// <summary>The visible elements under root with their depth, root first; list rows included when asked.</summary>
        public static IEnumerable<(Element element, int depth)> Visible(Element root, bool rows, int depth = 0)
        {
            if (root is VisualElement ve && !ve.IsVisible)
                yield break;
            yield return (root, depth);
            var children = Children(root).AsEnumerable();
            if (rows && root is ListView list)
                children = children.Concat(Rows(list));
            foreach (var child in children)
                foreach (var item in Visible(child, rows, depth + 1))
                    yield return item;
        }

        /// <summary>The list's rows as the renderer would build them (cells bound to each item).</summary>
        public static IEnumerable<Cell> Rows(ListView list)
        {
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            for (int i = 0; i < cells.Count; i++)
                yield return cells[i];
        }

        public static IList Items(ItemsView<Cell> list) =>
            list.ItemsSource?.Cast<object>().ToList() ?? new List<object>();

        /// <summary>What a row shows: a TextCell's text and detail, or the texts in a ViewCell.</summary>
        public static string RowText(Cell cell)
        {
            switch (cell)
            {
                case TextCell t: return string.IsNullOrEmpty(t.Detail) ? t.Text : t.Text + " | " + t.Detail;
                case SwitchCell s: return s.Text + (s.On ? " [on]" : " [off]");
                case EntryCell e: return e.Label + " " + e.Text;
                case ViewCell v:
                    var texts = Visible(v, false).Select(x => TextOf(x.element)).Where(x => !string.IsNullOrWhiteSpace(x));
                    var joined = string.Join(" | ", texts);
                    return joined.Length > 0 ? joined : cell.BindingContext?.ToString();
                default: return cell?.BindingContext?.ToString();
            }
        }

        /// <summary>The text a user reads on an element; null when it has none.</summary>
        public static string TextOf(Element e)
        {
            switch (e)
            {
                case Label l: return l.FormattedText?.ToString() ?? l.Text;
                case Button b: return b.Text;
                case Image i: return SourceName(i.Source);
                case ImageButton ib: return SourceName(ib.Source);
                case ToolbarItem t: return t.Text;
            }
            var property = e.GetType().GetProperty("Text");
            return property?.PropertyType == typeof(string) ? (string)property.GetValue(e) : null;
        }

        public static string SourceName(ImageSource source) => source switch
        {
            FileImageSource f => f.File,
            UriImageSource u => u.Uri?.ToString(),
            null => null,
            _ => "(" + source.GetType().Name + ")",
        };

        /// <summary>
        /// The visible element named name (x:Name; XAML sets StyleId to it, and each name scope is
        /// asked too), or failing that, when byText, the one showing that text (buttons first).
        /// </summary>
        public static Element Find(Page page, string name, bool byText)
        {
            var all = Visible(page, rows: true).Select(x => x.element).ToList();
            all.AddRange(ToolbarItems(page));
            var hit = all.FirstOrDefault(e => e.StyleId == name)
                ?? all.FirstOrDefault(e => string.Equals(e.StyleId, name, StringComparison.OrdinalIgnoreCase));
            if (hit != null)
                return hit;
            foreach (var e in all)
                if (NameScope.GetNameScope(e)?.FindByName(name) is Element named && all.Contains(named))
                    return named;
            if (!byText)
                return null;
            var shown = all.Where(e => string.Equals(TextOf(e)?.Trim(), name.Trim(), StringComparison.OrdinalIgnoreCase)).ToList();
            return shown.FirstOrDefault(e => e is Button || e is ImageButton || e is ToolbarItem) ?? shown.FirstOrDefault();
        }

        /// <summary>The toolbar items of the page and of the navigation pages around it.</summary>
        public static IEnumerable<ToolbarItem> ToolbarItems(Page page)
        {
            for (Element e = page; e != null; e = e.Parent)
                if (e is Page p)
                    foreach (var item in p.ToolbarItems)
                        yield return item;
        }

        public static IEnumerable<Element> Ancestors(Element e)
        {
            for (var p = e.Parent; p != null && p is not Application; p = p.Parent)
                yield return p;
        }
    }
}
