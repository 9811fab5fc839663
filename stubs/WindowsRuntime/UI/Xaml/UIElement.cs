// Stand-in for Windows.UI.Xaml UIElement/FrameworkElement: element tree, routed input events, Loaded/Unloaded, DataContext inheritance, measure/arrange without pixels.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Core;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml
{
    public class RoutedEventArgs
    {
        public object OriginalSource { get; internal set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
    public delegate void SizeChangedEventHandler(object sender, SizeChangedEventArgs e);

    public sealed class SizeChangedEventArgs : RoutedEventArgs
    {
    }

    public class UIElement : DependencyObject
    {
        public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register("Visibility", typeof(Visibility), typeof(UIElement), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty OpacityProperty = DependencyProperty.Register("Opacity", typeof(double), typeof(UIElement), new PropertyMetadata(1.0));
        public static readonly DependencyProperty IsHitTestVisibleProperty = DependencyProperty.Register("IsHitTestVisible", typeof(bool), typeof(UIElement), new PropertyMetadata(true));

        public Visibility Visibility { get => (Visibility)GetValue(VisibilityProperty); set => SetValue(VisibilityProperty, value); }
        public double Opacity { get => (double)GetValue(OpacityProperty); set => SetValue(OpacityProperty, value); }
        public bool IsHitTestVisible { get => (bool)GetValue(IsHitTestVisibleProperty); set => SetValue(IsHitTestVisibleProperty, value); }
        public Transform RenderTransform { get; set; }
        public RectangleGeometry Clip { get; set; }
        public Size DesiredSize { get; private set; }

        public event PointerEventHandler PointerPressed;
        public event PointerEventHandler PointerReleased;
        public event TappedEventHandler Tapped;
        public event HoldingEventHandler Holding;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event RoutedEventHandler GotFocus;
        public event RoutedEventHandler LostFocus;

        /// <summary>The element this one is shown in (visual parent, or the page of an app bar).</summary>
        internal UIElement VisualParent { get; private set; }

        /// <summary>The items control this element shows an item of (as the item or its template's root).</summary>
        internal ItemsControl ItemOwner { get; set; }

        /// <summary>The elements shown inside this one.</summary>
        internal virtual IEnumerable<UIElement> ChildElements => Enumerable.Empty<UIElement>();

        public void Measure(Size availableSize)
        {
            DesiredSize = Visibility == Visibility.Collapsed ? new Size(0, 0) : MeasureCore(availableSize);
        }

        public void Arrange(Rect finalRect)
        {
            // Only the slot's size is used; its X and Y are dropped, so no element gets a
            // position, unlike the platform, which places the element at that offset.
            ArrangeCore(new Size(finalRect.Width, finalRect.Height));
        }

        internal virtual Size MeasureCore(Size availableSize) => new Size(0, 0);
        internal virtual void ArrangeCore(Size finalSize) { }

        /// <summary>
        /// Does nothing here; the platform marks the element for a new measure pass. Layout runs
        /// only when Measure and Arrange are called.
        /// </summary>
        public void InvalidateMeasure() { }

        /// <summary>No layout positions are kept: the transform maps every point to itself.</summary>
        public GeneralTransform TransformToVisual(UIElement visual) => new MatrixTransform();

        #region Routed events
        internal bool HasTappedHandler => Tapped != null;

        internal void RaiseTapped(TappedRoutedEventArgs e) => Route(e, el => el.Tapped?.Invoke(el, e), () => e.Handled);
        internal void RaiseHolding(HoldingRoutedEventArgs e) => Route(e, el => el.Holding?.Invoke(el, e), () => e.Handled);
        internal void RaiseKeyDown(KeyRoutedEventArgs e) => Route(e, el => el.KeyDown?.Invoke(el, e), () => e.Handled);
        internal void RaiseKeyUp(KeyRoutedEventArgs e) => Route(e, el => el.KeyUp?.Invoke(el, e), () => e.Handled);
        internal void RaisePointerPressed(PointerRoutedEventArgs e) => Route(e, el => el.PointerPressed?.Invoke(el, e), () => e.Handled);
        internal void RaisePointerReleased(PointerRoutedEventArgs e) =>
            Route(e, el => { (el as Control)?.CallOnPointerReleased(e); if (!e.Handled) el.PointerReleased?.Invoke(el, e); }, () => e.Handled);
        internal void RaiseGotFocus(RoutedEventArgs e) => Route(e, el => { (el as Control)?.CallOnGotFocus(e); el.GotFocus?.Invoke(el, e); }, () => false);
        internal void RaiseLostFocus(RoutedEventArgs e) => Route(e, el => { (el as Control)?.CallOnLostFocus(e); el.LostFocus?.Invoke(el, e); }, () => false);

        /// <summary>Bubbles an input event from this element up to the root until a handler marks it handled.</summary>
        private void Route(RoutedEventArgs e, Action<UIElement> invoke, Func<bool> handled)
        {
            e.OriginalSource ??= this;
            for (var el = this; el != null && !handled(); el = el.VisualParent)
                invoke(el);
        }
        #endregion

        #region Tree and Loaded/Unloaded
        internal bool IsLive { get; private set; }
        private bool _loadedRaised;
        private static readonly List<UIElement> PendingLoaded = new List<UIElement>();
        private static bool _flushPosted;

        internal static void Attach(UIElement child, UIElement parent)
        {
            if (child == null) return;
            var fe = child as FrameworkElement;
            var oldContext = fe?.DataContext;
            child.VisualParent = parent;
            if (fe != null && !fe.HasLocalValue(FrameworkElement.DataContextProperty) && !Equals(oldContext, fe.DataContext))
                fe.Changed(FrameworkElement.DataContextProperty, oldContext, fe.DataContext);
            else
                fe?.GetBinding(FrameworkElement.DataContextProperty)?.Refresh();
            SetLive(child, parent != null && parent.IsLive);
        }

        internal static void Detach(UIElement child)
        {
            if (child != null) Attach(child, null);
        }

        /// <summary>Drops a generated tree for good: its bindings stop following their sources.</summary>
        internal static void Discard(UIElement element)
        {
            if (element == null) return;
            Detach(element);
            void Unbind(UIElement e)
            {
                foreach (var b in e.AllBindings) b.Detach();
                e.AllBindings.Clear();
                foreach (var c in e.ChildElements) Unbind(c);
            }
            Unbind(element);
        }

        /// <summary>Marks a tree as shown in (or gone from) the window; Loaded/Unloaded follow on the dispatcher, as on the phone.</summary>
        internal static void SetLive(UIElement element, bool live)
        {
            if (element.IsLive == live) return;
            element.IsLive = live;
            lock (PendingLoaded)
            {
                PendingLoaded.Add(element);
                if (!_flushPosted)
                {
                    _flushPosted = true;
                    CoreDispatcher.Main.Post(FlushLoaded);
                }
            }
            foreach (var child in element.ChildElements.ToList())
                SetLive(child, live);
        }

        private static void FlushLoaded()
        {
            List<UIElement> pending;
            lock (PendingLoaded)
            {
                pending = PendingLoaded.ToList();
                PendingLoaded.Clear();
                _flushPosted = false;
            }
            foreach (var element in pending)
            {
                if (element.IsLive == element._loadedRaised) continue;
                element._loadedRaised = element.IsLive;
                (element as FrameworkElement)?.RaiseLoaded(element.IsLive);
            }
        }
        #endregion
    }

    public class FrameworkElement : UIElement
    {
        public static readonly DependencyProperty DataContextProperty = DependencyProperty.Register("DataContext", typeof(object), typeof(FrameworkElement), new PropertyMetadata(null));
        public static readonly DependencyProperty TagProperty = DependencyProperty.Register("Tag", typeof(object), typeof(FrameworkElement), new PropertyMetadata(null));
        public static readonly DependencyProperty WidthProperty = DependencyProperty.Register("Width", typeof(double), typeof(FrameworkElement), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty HeightProperty = DependencyProperty.Register("Height", typeof(double), typeof(FrameworkElement), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty StyleProperty = DependencyProperty.Register("Style", typeof(Style), typeof(FrameworkElement), new PropertyMetadata(null));

        private ResourceDictionary _resources;
        private Size _actualSize;
        private object _templateData;

        public object DataContext { get => GetValue(DataContextProperty); set => SetValue(DataContextProperty, value); }
        public object Tag { get => GetValue(TagProperty); set => SetValue(TagProperty, value); }
        public double Width { get => (double)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
        public double Height { get => (double)GetValue(HeightProperty); set => SetValue(HeightProperty, value); }
        public Style Style { get => (Style)GetValue(StyleProperty); set => SetValue(StyleProperty, value); }
        public double MinWidth { get; set; }
        public double MinHeight { get; set; }
        public double MaxWidth { get; set; } = double.PositiveInfinity;
        public Thickness Margin { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Stretch;
        public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Stretch;
        public string Name { get; set; }
        public double ActualWidth => _actualSize.Width;
        public double ActualHeight => _actualSize.Height;
        public DependencyObject Parent => VisualParent;

        public ResourceDictionary Resources
        {
            get => _resources ??= new ResourceDictionary();
            set => _resources = value;
        }

        internal bool HasResources => _resources != null;

        public event RoutedEventHandler Loaded;
        public event RoutedEventHandler Unloaded;
        public event SizeChangedEventHandler SizeChanged;

        public BindingExpression GetBindingExpression(DependencyProperty dp) => GetBinding(dp);

        protected virtual Size MeasureOverride(Size availableSize)
        {
            var size = new Size(0, 0);
            foreach (var child in ChildElements)
            {
                child.Measure(availableSize);
                size = new Size(Math.Max(size.Width, child.DesiredSize.Width), Math.Max(size.Height, child.DesiredSize.Height));
            }
            return size;
        }

        protected virtual Size ArrangeOverride(Size finalSize)
        {
            foreach (var child in ChildElements)
                child.Arrange(new Rect(0, 0, finalSize.Width, finalSize.Height));
            return finalSize;
        }

        internal override Size MeasureCore(Size availableSize)
        {
            var inner = new Size(Math.Max(0, availableSize.Width - Margin.Left - Margin.Right), Math.Max(0, availableSize.Height - Margin.Top - Margin.Bottom));
            if (!double.IsNaN(Width)) inner.Width = Width;
            if (!double.IsNaN(Height)) inner.Height = Height;
            var size = MeasureOverride(inner);
            double w = double.IsNaN(Width) ? size.Width : Width, h = double.IsNaN(Height) ? size.Height : Height;
            w = Math.Min(Math.Max(w, MinWidth), MaxWidth);
            // Height has no maximum, as this stub has no MaxHeight, unlike the platform, which
            // clamps it between MinHeight and MaxHeight as it does the width.
            h = Math.Max(h, MinHeight);
            return new Size(w + Margin.Left + Margin.Right, h + Margin.Top + Margin.Bottom);
        }

        internal override void ArrangeCore(Size finalSize)
        {
            // Alignment is ignored: ArrangeOverride gets the whole slot less the margin, and its
            // result becomes the actual size; the platform gives a non-stretched element its
            // desired size and aligns it within the slot.
            var inner = new Size(Math.Max(0, finalSize.Width - Margin.Left - Margin.Right), Math.Max(0, finalSize.Height - Margin.Top - Margin.Bottom));
            SetActualSize(ArrangeOverride(inner));
        }

        internal void SetActualSize(Size size)
        {
            var old = _actualSize;
            _actualSize = size;
            if (_loadedOnce && (old.Width != size.Width || old.Height != size.Height))
                SizeChanged?.Invoke(this, new SizeChangedEventArgs { OriginalSource = this });
        }

        private bool _loadedOnce;

        internal void RaiseLoaded(bool loaded)
        {
            if (!loaded)
            {
                Unloaded?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
                return;
            }
            Loaded?.Invoke(this, new RoutedEventArgs { OriginalSource = this });
            if (!_loadedOnce)
            {
                // The first layout pass: pages fill the window; others keep their set size.
                _loadedOnce = true;
                var bounds = Window.Current.Bounds;
                // Non-page elements get their explicit Width and Height, or 0 where unset,
                // whatever their content; the platform's layout pass sizes them by measuring their
                // children.
                var size = this is Page || this is Frame ? new Size(bounds.Width, bounds.Height)
                    : new Size(double.IsNaN(Width) ? 0 : Width, double.IsNaN(Height) ? 0 : Height);
                _actualSize = size;
                SizeChanged?.Invoke(this, new SizeChangedEventArgs { OriginalSource = this });
            }
        }

        /// <summary>A template's root shows its data as DataContext; a root that binds its own DataContext reads that binding
        /// from the data, as the presenter's DataContext it would inherit.</summary>
        internal void SetTemplateData(object data)
        {
            var binding = GetBinding(DataContextProperty);
            if (binding == null)
            {
                DataContext = data;
                return;
            }
            _templateData = data;
            binding.Refresh();
        }

        internal override object GetDefaultValue(DependencyProperty dp)
        {
            if (dp == DataContextProperty && _templateData != null)
                return _templateData;
            if (dp == DataContextProperty)
                for (var p = VisualParent; p != null; p = p.VisualParent)
                    if (p is FrameworkElement fe) return fe.DataContext;
            return base.GetDefaultValue(dp);
        }

        internal override void OnPropertyChanged(DependencyProperty dp, object oldValue, object newValue)
        {
            if (dp == DataContextProperty)
            {
                foreach (var child in ChildElements.ToList())
                    PassDataContext(child, oldValue, newValue);
            }
            else if (dp == StyleProperty && newValue is Style style)
            {
                style.ApplyTo(this);
            }
            base.OnPropertyChanged(dp, oldValue, newValue);
        }

        private static void PassDataContext(UIElement child, object oldValue, object newValue)
        {
            if (child is FrameworkElement fe)
            {
                if (!fe.HasLocalValue(DataContextProperty))
                    fe.Changed(DataContextProperty, oldValue, newValue);
                else
                    fe.GetBinding(DataContextProperty)?.Refresh();
            }
            else
            {
                foreach (var c in child.ChildElements.ToList())
                    PassDataContext(c, oldValue, newValue);
            }
        }
    }
}
