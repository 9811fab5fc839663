using System;
using System.Linq;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace CyvaLor.Controls.Layout
{
    /// <summary>
    /// Lays children left to right and starts a new line when a child would reach or pass the
    /// available width.
    /// </summary>
    public class WrapPanel : Panel
    {
        protected override Size MeasureOverride (Size availableSize)
        {
            var lineSize = 0.0;
            Point lineOffset = new Point (0, 0);
            foreach (var child in Children)
            {
                child.Measure (availableSize);
                // The comparison uses >=, so a child ending exactly at the edge also wraps; as in
                // ArrangeOverride, the first child of a line stays on it.
                if (lineOffset.X > 0 && lineOffset.X + child.DesiredSize.Width >= availableSize.Width)
                {
                    lineOffset.X = 0;
                    lineOffset.Y += lineSize;
                    lineSize = 0;
                }
                lineSize = Math.Max (child.DesiredSize.Height, lineSize);
                lineOffset.X += child.DesiredSize.Width;
            }
            // Reports the full available width (the one line's width when it is unbounded);
            // height is the sum of completed lines plus the current line's tallest child.
            return new Size (double.IsInfinity (availableSize.Width) ? lineOffset.X : availableSize.Width, lineOffset.Y + lineSize);
        }

        protected override Size ArrangeOverride (Size finalSize)
        {
            double lineSize = 0.0;
            var offset = new Point(0, 0);
            foreach (UIElement child in Children)
            {
                // Width is capped at the final width, so an over-wide child gets its own line,
                // clipped to fit.
                var rect = new Rect(offset, new Size(Math.Min(child.DesiredSize.Width, finalSize.Width), child.DesiredSize.Height));
                // The first item of a line is always placed there even if it alone fills the
                // width.
                if (offset.X == 0)
                {
                    child.Arrange(rect);
                    lineSize = rect.Height;
                    offset.X += rect.Width;
                }
                else if (offset.X + rect.Width >= finalSize.Width)
                {
                    // The new line starts below the tallest child of the previous line.
                    offset.Y += lineSize;
                    lineSize = rect.Height;
                    child.Arrange(new Rect(new Point(0, offset.Y), new Size(rect.Width, rect.Height)));
                    offset.X = rect.Width;
                }
                else
                {
                    child.Arrange(rect);
                    offset.X += rect.Width;
                    lineSize = Math.Max(lineSize, rect.Height);
                }
            }
            return base.ArrangeOverride (finalSize);
        }
    }
}
