// Stand-in for Windows.UI.Xaml value types, styles, resources, templates and the window.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml
{
    public enum Visibility { Visible = 0, Collapsed = 1 }
    public enum HorizontalAlignment { Left = 0, Center = 1, Stretch = 3 }
    public enum VerticalAlignment { Top = 0, Center = 1, Stretch = 3 }
    public enum TextWrapping { NoWrap = 1, Wrap = 2 }
    public enum FocusState { Unfocused = 0, Pointer = 1, Keyboard = 2, Programmatic = 3 }
    public enum GridUnitType { Auto = 0, Pixel = 1, Star = 2 }

    public struct Thickness
    {
        public Thickness(double uniformLength) : this(uniformLength, uniformLength, uniformLength, uniformLength) { }
        public Thickness(double left, double top, double right, double bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
        public override string ToString() => Left + "," + Top + "," + Right + "," + Bottom;
    }

    public struct GridLength
    {
        public GridLength(double pixels) : this(pixels, GridUnitType.Pixel) { }
        public GridLength(double value, GridUnitType type) { Value = value; GridUnitType = type; }
        public static GridLength Auto => new GridLength(1, GridUnitType.Auto);
        public double Value { get; }
        public GridUnitType GridUnitType { get; }
        public bool IsAuto => GridUnitType == GridUnitType.Auto;
        public bool IsStar => GridUnitType == GridUnitType.Star;
        public override string ToString() => IsAuto ? "Auto" : IsStar ? Value + "*" : Value.ToString();
    }

    public delegate void WindowSizeChangedEventHandler(object sender, WindowSizeChangedEventArgs e);

    public class SetterBase : DependencyObject { }

    public sealed class Setter : SetterBase
    {
        public DependencyProperty Property { get; set; }
        public object Value { get; set; }
        /// <summary>The property as named in XAML, for properties the stand-in keeps without a dependency property.</summary>
        internal string PropertyName { get; set; }
        internal XamlLoader.Context Context { get; set; }
    }

    [ContentProperty(Name = "Setters")]
    public sealed class Style : DependencyObject
    {
        public Type TargetType { get; set; }
        public IList<SetterBase> Setters { get; } = new List<SetterBase>();

        internal void ApplyTo(FrameworkElement element)
        {
            foreach (var setter in Setters.OfType<Setter>())
            {
                if (setter.Property != null)
                {
                    if (!element.HasLocalValue(setter.Property))
                        element.SetValue(setter.Property, XamlLoader.ConvertValue(setter.Value, setter.Property.PropertyType, setter.Context));
                }
                else
                {
                    XamlLoader.SetMember(element, setter.PropertyName, setter.Value, setter.Context);
                }
            }
        }
    }

    /// <summary>Keyed resources.</summary>
    public class ResourceDictionary : DependencyObject, IDictionary<object, object>
    {
        private readonly Dictionary<object, object> _items = new Dictionary<object, object>();

        public object this[object key]
        {
            get => TryGetValue(key, out var value) ? value : throw new KeyNotFoundException("Resource not found: " + key);
            set => _items[key] = value;
        }

        public bool TryGetValue(object key, out object value) => _items.TryGetValue(key, out value);

        public bool ContainsKey(object key) => TryGetValue(key, out _);
        public ICollection<object> Keys => _items.Keys;
        public ICollection<object> Values => _items.Values;
        public int Count => _items.Count;
        public bool IsReadOnly => false;
        public void Add(object key, object value) => _items.Add(key, value);
        public bool Remove(object key) => _items.Remove(key);
        public void Add(KeyValuePair<object, object> item) => _items.Add(item.Key, item.Value);
        public void Clear() => _items.Clear();
        public bool Contains(KeyValuePair<object, object> item) => ((ICollection<KeyValuePair<object, object>>)_items).Contains(item);
        public void CopyTo(KeyValuePair<object, object>[] array, int arrayIndex) => ((ICollection<KeyValuePair<object, object>>)_items).CopyTo(array, arrayIndex);
        public bool Remove(KeyValuePair<object, object> item) => _items.Remove(item.Key);
        public IEnumerator<KeyValuePair<object, object>> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _items.GetEnumerator();
    }

    /// <summary>A template keeps its markup; each use builds a fresh tree from it.</summary>
    public class DataTemplate : DependencyObject
    {
        internal XElement Markup { get; set; }
        internal XamlLoader.Context Context { get; set; }
        public DependencyObject LoadContent() => Markup == null ? null : XamlLoader.LoadTemplate(this);
    }

    public class VisualStateManager : DependencyObject
    {
        public static bool GoToState(Control control, string stateName, bool useTransitions) => true;
    }

    /// <summary>The phone's one window: its content is the tree on screen.</summary>
    public sealed class Window
    {
        private UIElement _content;

        internal Window() { }

        public static Window Current { get; } = new Window();
        public Rect Bounds => new Rect(0, 0, 400, 640);
        public CoreWindow CoreWindow { get; } = new CoreWindow();
        public CoreDispatcher Dispatcher => CoreDispatcher.Main;

        public UIElement Content
        {
            get => _content;
            set
            {
                if (_content == value) return;
                if (_content != null) UIElement.SetLive(_content, false);
                _content = value;
                if (value != null) UIElement.SetLive(value, true);
            }
        }

        public event WindowSizeChangedEventHandler SizeChanged;

        public void Activate() { }
    }
}
