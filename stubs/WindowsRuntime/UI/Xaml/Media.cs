// Stand-in for Windows.UI.Xaml.Media, .Imaging, .Animation and .Shapes: the tree walker and plain brushes, transforms, images and animations.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Windows.Foundation;

namespace Windows.UI.Xaml.Media
{
    /// <summary>Walks the element tree as the stand-in builds it (panels' children, presented content, generated items).</summary>
    public static class VisualTreeHelper
    {
        public static int GetChildrenCount(DependencyObject reference) => (reference as UIElement)?.ChildElements.Count() ?? 0;
        public static DependencyObject GetChild(DependencyObject reference, int childIndex) => ((UIElement)reference).ChildElements.ElementAt(childIndex);
        public static DependencyObject GetParent(DependencyObject reference) => (reference as UIElement)?.VisualParent;
    }

    public class GeneralTransform : DependencyObject
    {
        public Point TransformPoint(Point point) => TransformPointCore(point);
        internal virtual Point TransformPointCore(Point point) => point;
    }

    public class Transform : GeneralTransform { }

    public sealed class TranslateTransform : Transform
    {
        public double X { get; set; }
        public double Y { get; set; }
        internal override Point TransformPointCore(Point point) => new Point(point.X + X, point.Y + Y);
    }

    /// <summary>
    /// Has no Matrix here, so it maps every point to itself; the platform's applies its Matrix.
    /// </summary>
    public sealed class MatrixTransform : Transform { }

    public class Geometry : DependencyObject { }

    public sealed class RectangleGeometry : Geometry
    {
        public Rect Rect { get; set; }
    }

    public class Brush : DependencyObject
    {
        public double Opacity { get; set; } = 1;
    }

    public sealed class SolidColorBrush : Brush
    {
        public SolidColorBrush() { }
        public SolidColorBrush(Color color) { Color = color; }
        public Color Color { get; set; }
        public override string ToString() => Color.ToString();
    }

    public class ImageSource : DependencyObject { }
}

namespace Windows.UI.Xaml.Media.Imaging
{
    public class BitmapSource : ImageSource { }

    public sealed class BitmapImage : BitmapSource
    {
        public BitmapImage() { }
        public BitmapImage(Uri uriSource) { UriSource = uriSource; }
        public Uri UriSource { get; set; }
        public override string ToString() => UriSource?.ToString() ?? "";
    }
}

namespace Windows.UI.Xaml.Media.Animation
{
    public class Timeline : DependencyObject { }

    public sealed class Storyboard : Timeline
    {
        /// <summary>
        /// Begin and Stop do nothing here, so no animated value ever changes or completes; the
        /// platform runs the storyboard's animations.
        /// </summary>
        public void Begin() { }
        public void Stop() { }
    }

    public class Transition : DependencyObject { }
    public sealed class NavigationThemeTransition : Transition { }
    public sealed class TransitionCollection : Collection<Transition> { }
}

namespace Windows.UI.Xaml.Shapes
{
    public class Shape : FrameworkElement
    {
        public Windows.UI.Xaml.Media.Brush Fill { get; set; }
    }

    public sealed class Rectangle : Shape { }
}
