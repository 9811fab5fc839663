/*
 * A user control whose markup is loaded by InitializeComponent and whose public surface is a set
 * of dependency properties. These are a header string, the item source with its template or
 * selector, a more-items command with parameter, and the MorePanel layout options ExpandDrawnItems
 * and ItemMargin. No property has a change callback, so setting one runs no code in this class;
 * any effect comes from the markup bound to them.
 */
using System.Collections;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Input;
using System.Windows.Input;

namespace CyvaLor.Controls
{
    public sealed partial class MorePanelControl : UserControl
    {
        public string HeaderText 
        {
            get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value); }
        }

        static DependencyProperty HeaderTextProperty =
            DependencyProperty.Register("HeaderText", typeof(string), typeof(MorePanelControl), new PropertyMetadata(null));

        /// <summary>
        /// Accepts any IEnumerable and defaults to null; no type or null check is made here.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        static DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(MorePanelControl), new PropertyMetadata(null));

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        static DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(MorePanelControl), new PropertyMetadata(null));

        public DataTemplateSelector ItemTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(ItemTemplateSelectorProperty); }
            set { SetValue(ItemTemplateSelectorProperty, value); }
        }

        static DependencyProperty ItemTemplateSelectorProperty =
            DependencyProperty.Register("ItemTemplateSelector", typeof(DataTemplateSelector), typeof(MorePanelControl), new PropertyMetadata(null));

        /// <summary>
        /// Same name and null default as the command on MorePanelItemsControl; this class only
        /// stores it.
        /// </summary>
        public ICommand MoreCommand
        {
            get { return (ICommand)GetValue(MoreCommandProperty); }
            set { SetValue(MoreCommandProperty, value); }
        }

        static DependencyProperty MoreCommandProperty =
            DependencyProperty.Register("MoreCommand", typeof(ICommand), typeof(MorePanelControl), new PropertyMetadata(null));

        public object MoreCommandParameter
        {
            get { return GetValue(MoreCommandParameterProperty); }
            set { SetValue(MoreCommandParameterProperty, value); }
        }

        static DependencyProperty MoreCommandParameterProperty =
            DependencyProperty.Register("MoreCommandParameter", typeof(object), typeof(MorePanelControl), new PropertyMetadata(null));

        /// <summary>
        /// Mirrors MorePanel.ExpandDrawnItems and shares its false default, under which leftover
        /// height stays empty when items are cut off.
        /// </summary>
        public bool ExpandDrawnItems
        {
            get { return (bool)GetValue(ExpandDrawnItemsProperty); }
            set { SetValue(ExpandDrawnItemsProperty, value); }
        }

        static DependencyProperty ExpandDrawnItemsProperty =
            DependencyProperty.Register("ExpandDrawnItems", typeof(bool), typeof(MorePanelControl), new PropertyMetadata(false));

        /// <summary>
        /// Mirrors MorePanel.ItemMargin; the default of 0 puts items edge to edge.
        /// </summary>
        public double ItemMargin
        {
            get { return (double)GetValue(ItemMarginProperty); }
            set { SetValue(ItemMarginProperty, value); }
        }

        static DependencyProperty ItemMarginProperty =
            DependencyProperty.Register("ItemMargin", typeof(double), typeof(MorePanelControl), new PropertyMetadata(0d));

        public MorePanelControl ()
        {
            // Must run first: it builds the elements declared in the markup, which do not exist
            // before it returns.
            this.InitializeComponent ();
        }
    }
}
