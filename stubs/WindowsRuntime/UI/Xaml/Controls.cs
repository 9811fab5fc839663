// Stand-in for Windows.UI.Xaml.Controls(.Primitives): the controls the app uses, with their values, events and generated content; no pixels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Windows.Foundation;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml.Controls
{
    public enum Symbol { Delete = 57607, Favorite = 57619, Pin = 57665, UnPin = 57750, OutlineStar = 57908, SolidStar = 57909 }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
    public delegate void TextChangedEventHandler(object sender, TextChangedEventArgs e);

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
        public SelectionChangedEventArgs(IList<object> removedItems, IList<object> addedItems) { RemovedItems = removedItems; AddedItems = addedItems; }
        public IList<object> AddedItems { get; }
        public IList<object> RemovedItems { get; }
    }

    public sealed class TextChangedEventArgs : RoutedEventArgs { }

    public class Control : FrameworkElement
    {
        public Thickness Padding { get; set; }
        public HorizontalAlignment HorizontalContentAlignment { get; set; }
        public VerticalAlignment VerticalContentAlignment { get; set; }
        public Brush Background { get; set; }
        public double FontSize { get; set; } = 15;
        public FocusState FocusState { get; internal set; }
        /// <summary>False keeps a tap from taking the focus (the shell leaves it where it is).</summary>
        public bool IsTabStop { get; set; } = true;

        /// <summary>
        /// Always reports success, even when IsTabStop is false; in Windows Focus returns false
        /// when the control cannot take the focus.
        /// </summary>
        public bool Focus(FocusState value)
        {
            FocusManager.SetFocus(this, value);
            return true;
        }

        protected virtual void OnGotFocus(RoutedEventArgs e) { }
        protected virtual void OnLostFocus(RoutedEventArgs e) { }
        protected virtual void OnPointerReleased(PointerRoutedEventArgs e) { }

        internal void CallOnGotFocus(RoutedEventArgs e) => OnGotFocus(e);
        internal void CallOnLostFocus(RoutedEventArgs e) => OnLostFocus(e);
        internal void CallOnPointerReleased(PointerRoutedEventArgs e) => OnPointerReleased(e);
    }

    [ContentProperty(Name = "Content")]
    public class ContentControl : Control
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(ContentControl), new PropertyMetadata(null));
        public static readonly DependencyProperty ContentTemplateProperty = DependencyProperty.Register("ContentTemplate", typeof(DataTemplate), typeof(ContentControl), new PropertyMetadata(null));
        public static readonly DependencyProperty ContentTemplateSelectorProperty = DependencyProperty.Register("ContentTemplateSelector", typeof(DataTemplateSelector), typeof(ContentControl), new PropertyMetadata(null));

        private UIElement _presented;

        public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public DataTemplate ContentTemplate { get => (DataTemplate)GetValue(ContentTemplateProperty); set => SetValue(ContentTemplateProperty, value); }
        public DataTemplateSelector ContentTemplateSelector { get => (DataTemplateSelector)GetValue(ContentTemplateSelectorProperty); set => SetValue(ContentTemplateSelectorProperty, value); }
        /// <summary>
        /// Stored only: no transition ever plays, unlike in Windows.
        /// </summary>
        public Windows.UI.Xaml.Media.Animation.TransitionCollection ContentTransitions { get; set; }

        internal override IEnumerable<UIElement> ChildElements => _presented == null ? Enumerable.Empty<UIElement>() : new[] { _presented };

        internal override void OnPropertyChanged(DependencyProperty dp, object oldValue, object newValue)
        {
            base.OnPropertyChanged(dp, oldValue, newValue);
            if (dp == ContentProperty || dp == ContentTemplateProperty || dp == ContentTemplateSelectorProperty)
                Present(dp == ContentProperty ? oldValue : Content);
        }

        /// <summary>Shows the content: an element as itself, data through the template (with the data as its DataContext).</summary>
        private void Present(object oldContent)
        {
            var content = Content;
            var now = content as UIElement;
            if (now == null && content != null)
            {
                // Data with neither a template nor a selector result leaves nothing presented
                // here, where Windows shows the data's string form.
                var template = ContentTemplate ?? ContentTemplateSelector?.SelectTemplate(content, this);
                now = template?.LoadContent() as UIElement;
                if (now is FrameworkElement fe) fe.SetTemplateData(content);
            }
            var old = _presented;
            if (old == now) return;
            _presented = now;
            if (old != null && old.VisualParent == this)
            {
                if (old == oldContent) Detach(old);
                else Discard(old);
            }
            Attach(now, this);
        }
    }

    [ContentProperty(Name = "Content")]
    public class UserControl : Control
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(UIElement), typeof(UserControl), new PropertyMetadata(null));

        public UIElement Content { get => (UIElement)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

        internal override IEnumerable<UIElement> ChildElements => Content == null ? Enumerable.Empty<UIElement>() : new[] { Content };

        internal override void OnPropertyChanged(DependencyProperty dp, object oldValue, object newValue)
        {
            base.OnPropertyChanged(dp, oldValue, newValue);
            if (dp == ContentProperty)
            {
                Detach(oldValue as UIElement);
                Attach(newValue as UIElement, this);
            }
        }
    }

    public sealed class UIElementCollection : Collection<UIElement>
    {
        private readonly UIElement _owner;
        internal UIElementCollection(UIElement owner) { _owner = owner; }

        protected override void InsertItem(int index, UIElement item)
        {
            base.InsertItem(index, item);
            UIElement.Attach(item, _owner);
        }

        protected override void SetItem(int index, UIElement item)
        {
            UIElement.Detach(this[index]);
            base.SetItem(index, item);
            UIElement.Attach(item, _owner);
        }

        protected override void RemoveItem(int index)
        {
            UIElement.Detach(this[index]);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var item in this) UIElement.Detach(item);
            base.ClearItems();
        }
    }

    [ContentProperty(Name = "Children")]
    public class Panel : FrameworkElement
    {
        public Panel() { Children = new UIElementCollection(this); }
        public UIElementCollection Children { get; }
        public Brush Background { get; set; }
        internal override IEnumerable<UIElement> ChildElements => Children;
    }

    public sealed class RowDefinition : DependencyObject
    {
        public GridLength Height { get; set; } = new GridLength(1, GridUnitType.Star);
    }

    public sealed class ColumnDefinition : DependencyObject
    {
        public GridLength Width { get; set; } = new GridLength(1, GridUnitType.Star);
    }

    public class Grid : Panel
    {
        public static readonly DependencyProperty RowProperty = DependencyProperty.RegisterAttached("Row", typeof(int), typeof(Grid), new PropertyMetadata(0));
        public static readonly DependencyProperty ColumnProperty = DependencyProperty.RegisterAttached("Column", typeof(int), typeof(Grid), new PropertyMetadata(0));
        public static readonly DependencyProperty RowSpanProperty = DependencyProperty.RegisterAttached("RowSpan", typeof(int), typeof(Grid), new PropertyMetadata(1));
        public static readonly DependencyProperty ColumnSpanProperty = DependencyProperty.RegisterAttached("ColumnSpan", typeof(int), typeof(Grid), new PropertyMetadata(1));

        public IList<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
        public IList<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
    }

    public class StackPanel : Panel { }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = DependencyProperty.RegisterAttached("Left", typeof(double), typeof(Canvas), new PropertyMetadata(0.0));
        public static readonly DependencyProperty TopProperty = DependencyProperty.RegisterAttached("Top", typeof(double), typeof(Canvas), new PropertyMetadata(0.0));
    }

    [ContentProperty(Name = "Text")]
    public sealed class TextBlock : FrameworkElement
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TextBlock), new PropertyMetadata(""));

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public TextWrapping TextWrapping { get; set; } = TextWrapping.NoWrap;
        public double FontSize { get; set; } = 15;
    }

    public sealed class Image : FrameworkElement
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(ImageSource), typeof(Image), new PropertyMetadata(null));

        public ImageSource Source { get => (ImageSource)GetValue(SourceProperty); set => SetValue(SourceProperty, value); }
    }

    public class TextBox : Control
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TextBox), new PropertyMetadata(""));
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(TextBox), new PropertyMetadata(false));

        private int _selectionStart, _selectionLength;

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public bool IsReadOnly { get => (bool)GetValue(IsReadOnlyProperty); set => SetValue(IsReadOnlyProperty, value); }
        public object Header { get; set; }
        public bool AcceptsReturn { get; set; }
        public bool IsTextPredictionEnabled { get; set; } = true;
        public TextWrapping TextWrapping { get; set; } = TextWrapping.NoWrap;
        public InputScope InputScope { get; set; }

        public event TextChangedEventHandler TextChanged;

        public int SelectionStart
        {
            get => _selectionStart;
            set { _selectionStart = Math.Max(0, Math.Min(value, Length)); SelectionLength = _selectionLength; }
        }

        public int SelectionLength
        {
            get => _selectionLength;
            set => _selectionLength = Math.Max(0, Math.Min(value, Length - _selectionStart));
        }

        public string SelectedText
        {
            get => (Text ?? "").Substring(_selectionStart, _selectionLength);
            set
            {
                int start = _selectionStart;
                Text = (Text ?? "").Remove(start, _selectionLength).Insert(start, value ?? "");
                _selectionStart = start;
                SelectionLength = (value ?? "").Length;
            }
        }

        private int Length => (Text ?? "").Length;

        public void SelectAll()
        {
            _selectionStart = 0;
            _selectionLength = Length;
        }

        /// <summary>
        /// Always an empty rectangle at the origin, since nothing is laid out; Windows gives the
        /// character's position on screen.
        /// </summary>
        public Rect GetRectFromCharacterIndex(int charIndex, bool trailingEdge) => new Rect(0, 0, 0, 0);

        internal override void OnPropertyChanged(DependencyProperty dp, object oldValue, object newValue)
        {
            base.OnPropertyChanged(dp, oldValue, newValue);
            if (dp == TextProperty)
            {
                _selectionStart = Math.Min(_selectionStart, Length);
                SelectionLength = _selectionLength;
                // Raised synchronously, inside the call that changed Text; Windows raises
                // TextChanged asynchronously, after the change.
                TextChanged?.Invoke(this, new TextChangedEventArgs { OriginalSource = this });
            }
        }
    }

    public class Button : ButtonBase { }

    public class HyperlinkButton : ButtonBase
    {
        public Uri NavigateUri { get; set; }

        /// <summary>A set NavigateUri is opened through the launcher after the click.</summary>
        internal override void RaiseClick()
        {
            base.RaiseClick();
            if (NavigateUri != null) Windows.System.Launcher.LaunchUriAsync(NavigateUri);
        }
    }

    public interface ICommandBarElement { }

    public class AppBarButton : Button, ICommandBarElement
    {
        public string Label { get; set; }
        public IconElement Icon { get; set; }
    }

    public class AppBar : ContentControl
    {
        /// <summary>
        /// A plain flag here: setting it opens nothing and raises no Opened or Closed event, as it
        /// does in Windows.
        /// </summary>
        public bool IsOpen { get; set; }
    }

    [ContentProperty(Name = "PrimaryCommands")]
    public class CommandBar : AppBar
    {
        public CommandBar()
        {
            PrimaryCommands = new ElementList<ICommandBarElement>(this);
            SecondaryCommands = new ElementList<ICommandBarElement>(this);
        }

        public IList<ICommandBarElement> PrimaryCommands { get; }
        public IList<ICommandBarElement> SecondaryCommands { get; }

        internal override IEnumerable<UIElement> ChildElements =>
            base.ChildElements.Concat(PrimaryCommands.Concat(SecondaryCommands).OfType<UIElement>());
    }

    /// <summary>A list whose element entries are shown in (and take their DataContext from) the owner.</summary>
    internal sealed class ElementList<T> : Collection<T>
    {
        private readonly UIElement _owner;
        internal ElementList(UIElement owner) { _owner = owner; }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            UIElement.Attach(item as UIElement, _owner);
        }

        protected override void RemoveItem(int index)
        {
            UIElement.Detach(this[index] as UIElement);
            base.RemoveItem(index);
        }
    }

    public class ToggleSwitch : Control
    {
        public static readonly DependencyProperty IsOnProperty = DependencyProperty.Register("IsOn", typeof(bool), typeof(ToggleSwitch), new PropertyMetadata(false));

        public bool IsOn { get => (bool)GetValue(IsOnProperty); set => SetValue(IsOnProperty, value); }
        public object Header { get; set; }

        public event RoutedEventHandler Toggled;

        internal override void OnPropertyChanged(DependencyProperty dp, object oldValue, object newValue)
        {
            base.OnPropertyChanged(dp, oldValue, newValue);
            if (dp == IsOnProperty) Toggled?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
        }
    }

    public class Slider : RangeBase
    {
        public Slider() { Maximum = 100; }
        public object Header { get; set; }
        public double StepFrequency { get; set; } = 1;
    }

    public class ProgressBar : RangeBase
    {
        public ProgressBar() { Maximum = 100; }
        public bool IsIndeterminate { get; set; }
    }

    public sealed class ItemCollection : IList<object>
    {
        private readonly List<object> _items = new List<object>();
        private readonly ItemsControl _owner;
        internal ItemCollection(ItemsControl owner) { _owner = owner; }

        internal void Reset(IEnumerable source)
        {
            _items.Clear();
            if (source != null) _items.AddRange(source.Cast<object>());
            _owner.Regenerate();
        }

        public object this[int index] { get => _items[index]; set { _items[index] = value; _owner.Regenerate(); } }
        public int Count => _items.Count;
        public bool IsReadOnly => false;
        /// <summary>
        /// Items stay editable even while ItemsSource is set, where Windows throws; the next Reset
        /// from the source discards such edits.
        /// </summary>
        public void Add(object item) { _items.Add(item); _owner.Regenerate(); }
        public void Insert(int index, object item) { _items.Insert(index, item); _owner.Regenerate(); }
        public bool Remove(object item) { bool r = _items.Remove(item); _owner.Regenerate(); return r; }
        public void RemoveAt(int index) { _items.RemoveAt(index); _owner.Regenerate(); }
        public void Clear() { _items.Clear(); _owner.Regenerate(); }
        public int IndexOf(object item) => _items.IndexOf(item);
        public bool Contains(object item) => _items.Contains(item);
        public void CopyTo(object[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);
        public IEnumerator<object> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }

    [ContentProperty(Name = "Items")]
    public class ItemsControl : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(ItemsControl), new PropertyMetadata(null));
        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(ItemsControl), new PropertyMetadata(null));
        public static readonly DependencyProperty ItemTemplateSelectorProperty = DependencyProperty.Register("ItemTemplateSelector", typeof(DataTemplateSelector), typeof(ItemsControl), new PropertyMetadata(null));

        private readonly List<UIElement> _itemElements = new List<UIElement>();
        private readonly HashSet<UIElement> _generated = new HashSet<UIElement>();

        public ItemsControl() { Items = new ItemCollection(this); }

        public ItemCollection Items { get; }
        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public DataTemplateSelector ItemTemplateSelector { get => (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty); set => SetValue(ItemTemplateSelectorProperty, value); }

        /// <summary>One shown element per item, in item order.</summary>
        internal IReadOnlyList<UIElement> ItemElements => _itemElements;
        internal override IEnumerable<UIElement> ChildElements => _itemElements;

        internal override void OnPropertyChanged(DependencyProperty dp, object oldValue, object newValue)
        {
            base.OnPropertyChanged(dp, oldValue, newValue);
            if (dp == ItemsSourceProperty)
            {
                if (oldValue is INotifyCollectionChanged o) o.CollectionChanged -= Source_CollectionChanged;
                if (newValue is INotifyCollectionChanged n) n.CollectionChanged += Source_CollectionChanged;
                Items.Reset(newValue as IEnumerable);
            }
            else if (dp == ItemTemplateProperty || dp == ItemTemplateSelectorProperty)
            {
                Regenerate();
            }
        }

        private void Source_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (Dispatcher.HasThreadAccess) Items.Reset(ItemsSource as IEnumerable);
            else Dispatcher.Post(() => Items.Reset(ItemsSource as IEnumerable));
        }

        /// <summary>
        /// Each change rebuilds every generated item element from scratch, so none survives a
        /// change; Windows keeps the containers of items that stay.
        /// </summary>
        internal void Regenerate()
        {
            foreach (var old in _itemElements)
            {
                old.ItemOwner = null;
                if (old.VisualParent == this) Detach(old);
                if (_generated.Contains(old)) Discard(old);
            }
            _itemElements.Clear();
            _generated.Clear();
            foreach (var item in Items)
            {
                var element = item as UIElement;
                if (element == null)
                {
                    // The selector is given a fresh ContentControl holding the item, not the
                    // item's own container as in Windows.
                    var template = ItemTemplate ?? ItemTemplateSelector?.SelectTemplate(item, new ContentControl { DataContext = item, Content = item });
                    element = template?.LoadContent() as UIElement ?? new TextBlock { Text = item?.ToString() ?? "" };
                    ((FrameworkElement)element).SetTemplateData(item);
                    _generated.Add(element);
                }
                _itemElements.Add(element);
                element.ItemOwner = this;
                Attach(element, this);
            }
            OnItemsChanged();
        }

        internal virtual void OnItemsChanged() { }
    }

    public sealed class ItemsPresenter : FrameworkElement { }

    public class ListViewBase : Selector { }

    public class ListView : ListViewBase { }
    public class GridView : ListViewBase { }

    public class FlipView : Selector
    {
        internal override bool SelectsFirstItem => true;
    }

    public class ComboBox : Selector
    {
        public object Header { get; set; }
    }

    public class ComboBoxItem : SelectorItem { }

    public class Pivot : Selector
    {
        public object Title { get; set; }
        internal override bool SelectsFirstItem => true;
    }

    public sealed class PivotItem : ContentControl
    {
        public object Header { get; set; }
    }

    public class ScrollViewer : ContentControl
    {
        public double HorizontalOffset { get; private set; }
        public double ViewportWidth => ActualWidth;

        /// <summary>
        /// Only the horizontal offset is stored, at once and without clamping; the vertical offset
        /// and zoom are ignored, whereas Windows scrolls and zooms, possibly animated.
        /// </summary>
        public bool ChangeView(double? horizontalOffset, double? verticalOffset, float? zoomFactor)
        {
            HorizontalOffset = horizontalOffset ?? HorizontalOffset;
            return true;
        }
    }

    public class IconElement : FrameworkElement { }

    public sealed class SymbolIcon : IconElement
    {
        public SymbolIcon() { }
        public SymbolIcon(Symbol symbol) { Symbol = symbol; }
        public Symbol Symbol { get; set; }
    }

    [ContentProperty(Name = "Items")]
    public sealed class MenuFlyout : FlyoutBase
    {
        public IList<MenuFlyoutItemBase> Items { get; } = new List<MenuFlyoutItemBase>();
        internal override IEnumerable<UIElement> Elements => Items;
    }

    public class MenuFlyoutItemBase : Control { }

    public class MenuFlyoutItem : MenuFlyoutItemBase
    {
        public string Text { get; set; }
        public ICommand Command { get; set; }
        public object CommandParameter { get; set; }
        public event RoutedEventHandler Click;

        internal virtual void RaiseClick()
        {
            Click?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
            if (Command != null && Command.CanExecute(CommandParameter)) Command.Execute(CommandParameter);
        }
    }

    /// <summary>Chooses a template for data; the real work is in the overrides.</summary>
    public class DataTemplateSelector : DependencyObject
    {
        public DataTemplate SelectTemplate(object item, DependencyObject container) => SelectTemplateCore(item, container);
        protected virtual DataTemplate SelectTemplateCore(object item, DependencyObject container) => null;
    }
}

namespace Windows.UI.Xaml.Controls.Primitives
{
    public enum ComponentResourceLocation { Application = 0, Nested = 1 }

    public delegate void RangeBaseValueChangedEventHandler(object sender, RangeBaseValueChangedEventArgs e);

    /// <summary>
    /// Carries no OldValue or NewValue, which the Windows class provides.
    /// </summary>
    public sealed class RangeBaseValueChangedEventArgs : RoutedEventArgs
    {
    }

    public class ButtonBase : ContentControl
    {
        public ICommand Command { get; set; }
        public object CommandParameter { get; set; }
        public event RoutedEventHandler Click;

        internal bool CanClick => Command == null || Command.CanExecute(CommandParameter);

        internal virtual void RaiseClick()
        {
            Click?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
            if (Command != null && Command.CanExecute(CommandParameter)) Command.Execute(CommandParameter);
        }
    }

    public class RangeBase : Control
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(RangeBase), new PropertyMetadata(0.0));

        public double Minimum { get; set; }
        public double Maximum { get; set; } = 1;
        public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, Math.Max(Minimum, Math.Min(Maximum, value))); }

        public event RangeBaseValueChangedEventHandler ValueChanged;

        internal override void OnPropertyChanged(DependencyProperty dp, object oldValue, object newValue)
        {
            base.OnPropertyChanged(dp, oldValue, newValue);
            if (dp == ValueProperty)
                ValueChanged?.Invoke(this, new RangeBaseValueChangedEventArgs { OriginalSource = this });
        }
    }

    public class Selector : ItemsControl
    {
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register("SelectedIndex", typeof(int), typeof(Selector), new PropertyMetadata(-1));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(Selector), new PropertyMetadata(null));

        private bool _syncing;

        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }

        public event SelectionChangedEventHandler SelectionChanged;

        internal virtual bool SelectsFirstItem => false;

        internal override void OnPropertyChanged(DependencyProperty dp, object oldValue, object newValue)
        {
            base.OnPropertyChanged(dp, oldValue, newValue);
            if (_syncing || (dp != SelectedIndexProperty && dp != SelectedItemProperty)) return;
            object oldItem, newItem;
            _syncing = true;
            try
            {
                if (dp == SelectedIndexProperty)
                {
                    int oldIndex = (int)oldValue, index = (int)newValue;
                    oldItem = oldIndex >= 0 && oldIndex < Items.Count ? Items[oldIndex] : null;
                    newItem = index >= 0 && index < Items.Count ? Items[index] : null;
                    SetValueCore(SelectedItemProperty, newItem);
                }
                else
                {
                    oldItem = oldValue;
                    newItem = newValue;
                    SetValueCore(SelectedIndexProperty, newItem == null ? -1 : Items.IndexOf(newItem));
                }
            }
            finally { _syncing = false; }
            if (!Equals(oldItem, newItem) || dp == SelectedIndexProperty)
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(
                    oldItem == null ? new List<object>() : new List<object> { oldItem },
                    newItem == null ? new List<object>() : new List<object> { newItem }) { OriginalSource = this });
        }

        /// <summary>An index set before its item was there selects that item once it comes; the selector's own choice keeps a binding.</summary>
        internal override void OnItemsChanged()
        {
            var item = SelectedItem;
            int index = item == null ? (SelectedIndex < Items.Count ? SelectedIndex : -1) : Items.IndexOf(item);
            if (index != SelectedIndex || item == null && index >= 0)
            {
                _syncing = true;
                try { SetValueCore(SelectedIndexProperty, index); SetValueCore(SelectedItemProperty, index < 0 ? null : Items[index]); }
                finally { _syncing = false; }
            }
            if (SelectedIndex < 0 && SelectsFirstItem && Items.Count > 0) SetValueCore(SelectedIndexProperty, 0);
        }
    }

    public class SelectorItem : ContentControl { }

    [ContentProperty(Name = "Child")]
    public sealed class Popup : FrameworkElement
    {
        public static readonly DependencyProperty ChildProperty = DependencyProperty.Register("Child", typeof(UIElement), typeof(Popup), new PropertyMetadata(null));
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register("IsOpen", typeof(bool), typeof(Popup), new PropertyMetadata(false));

        public UIElement Child { get => (UIElement)GetValue(ChildProperty); set => SetValue(ChildProperty, value); }
        /// <summary>
        /// Setting IsOpen shows nothing and raises no Opened or Closed event, unlike Windows.
        /// </summary>
        public bool IsOpen { get => (bool)GetValue(IsOpenProperty); set => SetValue(IsOpenProperty, value); }

        internal override IEnumerable<UIElement> ChildElements => Child == null ? Enumerable.Empty<UIElement>() : new[] { Child };

        internal override void OnPropertyChanged(DependencyProperty dp, object oldValue, object newValue)
        {
            base.OnPropertyChanged(dp, oldValue, newValue);
            if (dp == ChildProperty)
            {
                Detach(oldValue as UIElement);
                Attach(newValue as UIElement, this);
            }
        }
    }

    /// <summary>A flyout is shown over the page until an item is chosen or it is hidden.</summary>
    public class FlyoutBase : DependencyObject
    {
        public static readonly DependencyProperty AttachedFlyoutProperty = DependencyProperty.RegisterAttached("AttachedFlyout", typeof(FlyoutBase), typeof(FlyoutBase), new PropertyMetadata(null));

        internal static readonly List<FlyoutBase> OpenFlyouts = new List<FlyoutBase>();
        internal FrameworkElement Target { get; private set; }
        internal virtual IEnumerable<UIElement> Elements => Enumerable.Empty<UIElement>();

        public static FlyoutBase GetAttachedFlyout(FrameworkElement element) => (FlyoutBase)element.GetValue(AttachedFlyoutProperty);
        public static void ShowAttachedFlyout(FrameworkElement flyoutOwner) => GetAttachedFlyout(flyoutOwner)?.ShowAt(flyoutOwner);

        /// <summary>
        /// The items are attached to the target itself rather than shown in a popup, and no Opening
        /// or Opened event is raised as in Windows.
        /// </summary>
        public void ShowAt(FrameworkElement placementTarget)
        {
            Hide();
            Target = placementTarget;
            foreach (var element in Elements) UIElement.Attach(element, placementTarget);
            OpenFlyouts.Add(this);
        }

        public void Hide()
        {
            if (!OpenFlyouts.Remove(this)) return;
            foreach (var element in Elements) UIElement.Detach(element);
        }
    }
}
