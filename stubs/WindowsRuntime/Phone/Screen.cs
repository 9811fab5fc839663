// Stand-in for the phone's screen: what is shown (the window's tree, open flyouts and dialogs), printed as text and searched by name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Windows.UI.Popups;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.Phone
{
    internal static class Screen
    {
        private static bool IsShown(UIElement e) => e.Visibility == Visibility.Visible && e.Opacity > 0;

        /// <summary>The children the user sees: a pivot or flip view shows its selected item, a closed popup nothing inside.</summary>
        private static IEnumerable<UIElement> Shown(UIElement element)
        {
            if (element is Popup popup && !popup.IsOpen) return Enumerable.Empty<UIElement>();
            if (element is Pivot || element is FlipView)
            {
                var s = (Selector)element;
                return s.SelectedIndex >= 0 && s.SelectedIndex < s.ItemElements.Count && IsShown(s.ItemElements[s.SelectedIndex])
                    ? new[] { s.ItemElements[s.SelectedIndex] } : Enumerable.Empty<UIElement>();
            }
            return element.ChildElements.Where(IsShown);
        }

        private static IEnumerable<UIElement> Roots()
        {
            var content = Window.Current.Content;
            if (content != null && IsShown(content)) yield return content;
            foreach (var flyout in FlyoutBase.OpenFlyouts)
                foreach (var e in flyout.Elements.Where(IsShown))
                    yield return e;
        }

        /// <summary>The shown, touchable elements with that x:Name, or else with that label or text, in screen order.</summary>
        internal static List<UIElement> FindAll(string name)
        {
            var all = new List<UIElement>();
            void Walk(UIElement e)
            {
                if (!e.IsHitTestVisible) return;
                all.Add(e);
                foreach (var c in Shown(e)) Walk(c);
            }
            foreach (var root in Roots()) Walk(root);
            var named = all.Where(e => (e as FrameworkElement)?.Name == name).ToList();
            return named.Count > 0 ? named : all.Where(e => Label(e) == name).ToList();
        }

        /// <summary>The shown elements inside one, in screen order.</summary>
        internal static List<UIElement> Inside(UIElement element)
        {
            var all = new List<UIElement>();
            void Walk(UIElement e)
            {
                foreach (var c in Shown(e).Where(c => c.IsHitTestVisible))
                {
                    all.Add(c);
                    Walk(c);
                }
            }
            Walk(element);
            return all;
        }

        private static string Label(UIElement e) => e switch
        {
            AppBarButton b => b.Label,
            ContentControl c when c is ButtonBase || c is PivotItem => c.Content as string ?? (c as PivotItem)?.Header as string,
            MenuFlyoutItem m => m.Text,
            TextBlock t => t.Text,
            _ => null
        };

        internal static void Print()
        {
            Console.WriteLine("[screen]");
            var content = Window.Current.Content;
            if (content != null && IsShown(content)) Print(content, 1, null);
            foreach (var flyout in FlyoutBase.OpenFlyouts)
            {
                Console.WriteLine("  [flyout]");
                foreach (var e in flyout.Elements.Where(IsShown)) Print(e, 2, null);
            }
            foreach (var dialog in MessageDialog.Open)
                Console.WriteLine("  [dialog] " + dialog.Describe());
            Console.WriteLine("[/screen]");
        }

        private static void Print(UIElement element, int depth, int? index)
        {
            var line = Describe(element);
            if (line != null || index != null)
            {
                Console.WriteLine(new string(' ', depth * 2) + (index != null ? "[" + index + "]" + (line != null ? " " : "") : "") + (line ?? ""));
                depth++;
            }
            foreach (var child in Shown(element))
            {
                var owner = child.ItemOwner;
                bool listed = owner != null && !(owner is Pivot || owner is FlipView);
                Print(child, depth, listed ? owner.ItemElements.ToList().IndexOf(child) : (int?)null);
            }
        }

        private static string Quote(object text) =>
            "\"" + (text?.ToString() ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "").Replace("\n", "\\n") + "\"";

        private static string Number(double d) => d.ToString("G", CultureInfo.InvariantCulture);

        private static string Header(object header) => header == null ? "" : header + ": ";

        /// <summary>One line for an element: type, #name and what it shows; null for an unnamed layout element.</summary>
        private static string Describe(UIElement element)
        {
            var name = (element as FrameworkElement)?.Name;
            string text = element switch
            {
                TextBlock t => Quote(t.Text),
                TextBox t => Header(t.Header) + Quote(t.Text),
                AppBarButton b => Quote(b.Label),
                ToggleSwitch t => Header(t.Header) + (t.IsOn ? "On" : "Off"),
                ProgressBar p => p.IsIndeterminate ? "(busy)" : Number(p.Value),
                RangeBase r => Header((r as Slider)?.Header) + Number(r.Value),
                ComboBox c => Header(c.Header) + (c.SelectedItem is ContentControl item ? Quote(item.Content) : "(selected " + c.SelectedIndex + " of " + c.Items.Count + ")"),
                Pivot p => "(item " + p.SelectedIndex + " of " + p.Items.Count + ")",
                FlipView f => "(item " + f.SelectedIndex + " of " + f.Items.Count + ")",
                ListViewBase l => "(" + l.Items.Count + " items" + (l.SelectedIndex >= 0 ? ", selected " + l.SelectedIndex : "") + ")",
                PivotItem p => p.Header != null ? Quote(p.Header) : null,
                MenuFlyoutItem m => Quote(m.Text),
                Image i => Quote(i.Source),
                ContentControl c when c.Content != null && !(c.Content is UIElement) && c.ChildElements.Count() == 0 => Quote(c.Content),
                _ => null
            };
            if (element is ButtonBase b2 && !b2.CanClick) text = (text == null ? "" : text + " ") + "(disabled)";
            bool layout = element is Panel || element is Popup
                || element.GetType() == typeof(ContentControl) || element.GetType() == typeof(ScrollViewer);
            if (name == null && text == null && layout) return null;
            return element.GetType().Name + (name != null ? " #" + name : "") + (text != null ? " " + text : "");
        }
    }
}
