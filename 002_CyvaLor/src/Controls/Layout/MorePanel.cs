/*
 * Stacks children top to bottom, shows only as many as fit the arranged height, and reports
 * through HasMoreItems whether any were cut off. Measure hands each child the full available size.
 * Arrange walks the children in order and stops at the first one that no longer fits. It then
 * drops trailing CannotBeLast items and may stretch the shown ones over the leftover height.
 */
using System.Collections.Generic;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace CyvaLor.Controls.Layout
{
    public class MorePanel : Panel
    {
        /// <summary>
        /// Set by ArrangeOverride on every pass; a value assigned from outside lasts only until the
        /// next arrange.
        /// </summary>
        public bool HasMoreItems
        {
            get { return (bool)GetValue(HasMoreItemsProperty); }
            set { SetValue(HasMoreItemsProperty, value); }
        }

        static DependencyProperty HasMoreItemsProperty =
            DependencyProperty.Register("HasMoreItems", typeof(bool), typeof(MorePanel), new PropertyMetadata(false));

        public bool ExpandDrawnItems
        {
            get { return (bool)GetValue(ExpandDrawnItemsProperty); }
            set { SetValue(ExpandDrawnItemsProperty, value); }
        }

        static DependencyProperty ExpandDrawnItemsProperty =
            DependencyProperty.Register("ExpandDrawnItems", typeof(bool), typeof(MorePanel), new PropertyMetadata(false));

        public double ItemMargin
        {
            get { return (double)GetValue(ItemMarginProperty); }
            set { SetValue(ItemMarginProperty, value); }
        }

        static DependencyProperty ItemMarginProperty =
            DependencyProperty.Register("ItemMargin", typeof(double), typeof(MorePanel), new PropertyMetadata(0d));

        public static bool GetCannotBeLast(DependencyObject o)
        {
            return (bool)o.GetValue(CannotBeLastProperty);
        }

        public static void SetCannotBeLast(DependencyObject o, bool value)
        {
            o.SetValue(CannotBeLastProperty, value);
        }

        /// <summary>
        /// Attached flag that stops an item from ending the visible list; it is read from the
        /// element that ControlUtilities.CheckChildForProperty returns for each drawn child.
        /// </summary>
        static DependencyProperty CannotBeLastProperty =
            DependencyProperty.RegisterAttached("CannotBeLast", typeof(bool), typeof(MorePanel), new PropertyMetadata(false));

        protected override Size MeasureOverride (Size availableSize)
        {
            foreach (UIElement child in Children)
            {
                child.Measure (availableSize);
            }
            return base.MeasureOverride (availableSize);
        }

        protected override Size ArrangeOverride (Size finalSize)
        {
            var clip = new RectangleGeometry();
            clip.Rect = new Rect(0, 0, finalSize.Width, finalSize.Height);
            Clip = clip;

            double remainingHeight = finalSize.Height;
            var drawnItems = new List<UIElement>();
            // Each arrange decides afresh whether something is cut off.
            HasMoreItems = false;
            foreach (UIElement child in Children)
            {
                // Only the child's height is tested; its margin is subtracted afterwards, so a
                // child that fits exactly leaves the remainder at minus ItemMargin.
                if (remainingHeight - child.DesiredSize.Height < 0)
                {
                    HasMoreItems = true;
                    break;
                }
                remainingHeight -= child.DesiredSize.Height + ItemMargin;
                drawnItems.Add(child);
            }
            // Adds back the margin subtracted after the last drawn item. Example: height 100,
            // margin 10 and three children of 30 leave 20 after two children. The third fails, the
            // remainder becomes 30 and extraHeight is 15, so the expanded second item ends at 100.
            if (HasMoreItems)
                remainingHeight += ItemMargin;

            // Stops above index 0, so the first drawn item stays even when it is flagged.
            for (int i = drawnItems.Count - 1; i > 0; i--)
            {
                var owner = ControlUtilities.CheckChildForProperty(drawnItems[i], CannotBeLastProperty);
                if (owner == null || !GetCannotBeLast(owner))
                    break;
                drawnItems.RemoveAt(i);
            }

            double extraHeight = remainingHeight / drawnItems.Count;
            var offset = new Point(0, 0);
            foreach (UIElement child in drawnItems)
            {
                var rect = new Rect(offset.X, offset.Y, child.DesiredSize.Width, child.DesiredSize.Height);
                if (HasMoreItems && ExpandDrawnItems)
                    rect.Height += extraHeight;
                child.Arrange(rect);
                offset.Y += rect.Height + ItemMargin;
            }
            return base.ArrangeOverride (finalSize);
        }
    }
}
