// Stand-in for Windows.UI.Xaml page navigation: Frame (pages, back stack, page cache, navigation state) and Page.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json;
using Windows.UI.Xaml.Navigation;

namespace Windows.UI.Xaml.Navigation
{
    /// <summary>
    /// Forward (2 on the platform) is missing, as this frame has no forward navigation.
    /// </summary>
    public enum NavigationMode { New = 0, Back = 1, Refresh = 3 }
    /// <summary>
    /// Enabled (2 on the platform, a cache limited by the frame's cache size) is missing; any mode
    /// other than Disabled keeps the page for good.
    /// </summary>
    public enum NavigationCacheMode { Disabled = 0, Required = 1 }

    public delegate void NavigatedEventHandler(object sender, NavigationEventArgs e);

    public sealed class NavigationEventArgs
    {
        internal NavigationEventArgs(object content, NavigationMode mode, object parameter, Type sourcePageType)
        {
            Content = content; NavigationMode = mode; Parameter = parameter; SourcePageType = sourcePageType;
        }
        public object Content { get; }
        public NavigationMode NavigationMode { get; }
        public object Parameter { get; }
        public Type SourcePageType { get; }
    }

    public sealed class NavigatingCancelEventArgs
    {
        internal NavigatingCancelEventArgs(NavigationMode mode, Type sourcePageType) { NavigationMode = mode; SourcePageType = sourcePageType; }
        public bool Cancel { get; set; }
        public NavigationMode NavigationMode { get; }
        public Type SourcePageType { get; }
    }

    public sealed class PageStackEntry
    {
        internal PageStackEntry(Type sourcePageType, object parameter)
        {
            SourcePageType = sourcePageType; Parameter = parameter;
        }
        public Type SourcePageType { get; }
        public object Parameter { get; }
    }
}

namespace Windows.UI.Xaml.Controls
{
    public class Page : UserControl
    {
        private AppBar _bottomAppBar;

        public Frame Frame { get; internal set; }
        public NavigationCacheMode NavigationCacheMode { get; set; }

        public AppBar BottomAppBar
        {
            get => _bottomAppBar;
            set
            {
                Detach(_bottomAppBar);
                _bottomAppBar = value;
                Attach(value, this);
            }
        }

        internal override IEnumerable<UIElement> ChildElements =>
            _bottomAppBar == null ? base.ChildElements : base.ChildElements.Concat(new[] { _bottomAppBar });

        protected virtual void OnNavigatedTo(NavigationEventArgs e) { }
        protected virtual void OnNavigatedFrom(NavigationEventArgs e) { }
        protected virtual void OnNavigatingFrom(NavigatingCancelEventArgs e) { }

        internal void CallOnNavigatedTo(NavigationEventArgs e) => OnNavigatedTo(e);
        internal void CallOnNavigatedFrom(NavigationEventArgs e) => OnNavigatedFrom(e);
        internal void CallOnNavigatingFrom(NavigatingCancelEventArgs e) => OnNavigatingFrom(e);
    }

    /// <summary>Shows one page at a time; pages are created by type, kept by their cache mode, and stacked for going back.</summary>
    public class Frame : ContentControl
    {
        private readonly Dictionary<Type, Page> _cache = new Dictionary<Type, Page>();
        private PageStackEntry _current;

        /// <summary>
        /// Going back drops the page being left here; the platform moves it to a ForwardStack so
        /// GoForward can return to it.
        /// </summary>
        public IList<PageStackEntry> BackStack { get; } = new List<PageStackEntry>();
        public bool CanGoBack => BackStack.Count > 0;

        /// <summary>
        /// Only Navigated is raised here; the platform frame also raises Navigating,
        /// NavigationFailed and NavigationStopped.
        /// </summary>
        public event NavigatedEventHandler Navigated;

        public bool Navigate(Type sourcePageType) => Navigate(sourcePageType, null);

        public bool Navigate(Type sourcePageType, object parameter) =>
            NavigateTo(new PageStackEntry(sourcePageType, parameter), NavigationMode.New);

        public void GoBack()
        {
            if (!CanGoBack) throw new InvalidOperationException("The frame has no page to go back to.");
            NavigateTo(BackStack[BackStack.Count - 1], NavigationMode.Back);
        }

        private bool NavigateTo(PageStackEntry entry, NavigationMode mode)
        {
            var old = Content as Page;
            if (old != null && mode != NavigationMode.Refresh)
            {
                var cancel = new NavigatingCancelEventArgs(mode, entry.SourcePageType);
                old.CallOnNavigatingFrom(cancel);
                if (cancel.Cancel) return false;
            }
            var page = GetPage(entry.SourcePageType);
            switch (mode)
            {
                case NavigationMode.New:
                    if (_current != null) BackStack.Add(_current);
                    break;
                case NavigationMode.Back:
                    BackStack.RemoveAt(BackStack.Count - 1);
                    break;
            }
            _current = entry;
            var args = new NavigationEventArgs(page, mode, entry.Parameter, entry.SourcePageType);
            if (old != null && mode != NavigationMode.Refresh) old.CallOnNavigatedFrom(args);
            page.Frame = this;
            Content = page;
            Navigated?.Invoke(this, args);
            page.CallOnNavigatedTo(args);
            return true;
        }

        private Page GetPage(Type type)
        {
            if (_cache.TryGetValue(type, out var cached)) return cached;
            var page = (Page)Activator.CreateInstance(type);
            if (page.NavigationCacheMode != NavigationCacheMode.Disabled) _cache[type] = page;
            return page;
        }

        /// <summary>The pages and their parameters as a string; only parameters of basic types can be kept.</summary>
        public string GetNavigationState()
        {
            var state = new List<List<string[]>>
            {
                BackStack.Select(Save).ToList(), _current == null ? new List<string[]>() : new List<string[]> { Save(_current) }
            };
            return JsonSerializer.Serialize(state);
        }

        public void SetNavigationState(string navigationState)
        {
            var state = JsonSerializer.Deserialize<List<List<string[]>>>(navigationState);
            BackStack.Clear();
            foreach (var e in state[0]) BackStack.Add(Load(e));
            if (state[1].Count > 0) NavigateTo(Load(state[1][0]), NavigationMode.Refresh);
        }

        private static string[] Save(PageStackEntry entry)
        {
            var p = entry.Parameter;
            if (p != null && !(p is string) && !(p is Guid) && !p.GetType().IsPrimitive)
                throw new InvalidOperationException("GetNavigationState doesn't support serialization of a parameter type which was passed to Frame.Navigate.");
            var text = p == null ? "" : p is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : p.ToString();
            return new[] { entry.SourcePageType.AssemblyQualifiedName, p?.GetType().FullName ?? "", text };
        }

        private static PageStackEntry Load(string[] saved)
        {
            object parameter = null;
            if (saved[1] == typeof(Guid).FullName) parameter = Guid.Parse(saved[2]);
            else if (saved[1] != "") parameter = Convert.ChangeType(saved[2], Type.GetType(saved[1]), CultureInfo.InvariantCulture);
            return new PageStackEntry(Type.GetType(saved[0], true), parameter);
        }
    }
}
