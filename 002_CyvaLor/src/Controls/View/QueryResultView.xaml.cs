/*
 * Exposes the result page's commands, templates, styles and brushes as dependency properties so
 * each host can supply its own, and inherits VerticalThreshold from SnappingUserControl. Every
 * property here is registered with no change callback, so setting one runs no code in this class,
 * and nothing in the class sets any of them. The constructor only loads the markup. Each static
 * field holds the registration that its wrapper reads and writes through GetValue and SetValue,
 * under the same property name string.
 */
using System.Windows.Input;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media;

namespace CyvaLor.Controls.View
{
    /// <summary>
    /// The result page: its state and error, then banners, query information, assumptions,
    /// generalizations, pods and next steps, each shown by the template the selectors pick.
    /// </summary>
    public sealed partial class QueryResultView : SnappingUserControl
    {
        /// <summary>
        /// This and the three commands below default to null until the host sets them.
        /// </summary>
        public ICommand FeedbackCommand
        {
            get { return (ICommand)GetValue(FeedbackCommandProperty); }
            set { SetValue(FeedbackCommandProperty, value); }
        }

        static DependencyProperty FeedbackCommandProperty =
            DependencyProperty.Register("FeedbackCommand", typeof(ICommand), typeof(QueryResultView), new PropertyMetadata(null));

        public ICommand RateAppCommand
        {
            get { return (ICommand)GetValue(RateAppCommandProperty); }
            set { SetValue(RateAppCommandProperty, value); }
        }

        static DependencyProperty RateAppCommandProperty =
            DependencyProperty.Register("RateAppCommand", typeof(ICommand), typeof(QueryResultView), new PropertyMetadata(null));

        public ICommand ShareCommand
        {
            get { return (ICommand)GetValue(ShareCommandProperty); }
            set { SetValue(ShareCommandProperty, value); }
        }

        static DependencyProperty ShareCommandProperty =
            DependencyProperty.Register("ShareCommand", typeof(ICommand), typeof(QueryResultView), new PropertyMetadata(null));

        public ICommand ShowTipsCommand
        {
            get { return (ICommand)GetValue(ShowTipsCommandProperty); }
            set { SetValue(ShowTipsCommandProperty, value); }
        }

        static DependencyProperty ShowTipsCommandProperty =
            DependencyProperty.Register("ShowTipsCommand", typeof(ICommand), typeof(QueryResultView), new PropertyMetadata(null));

        /// <summary>
        /// Defaults to false; its value can come only from outside this class.
        /// </summary>
        public bool Recalculating
        {
            get { return (bool)GetValue(RecalculatingProperty); }
            set { SetValue(RecalculatingProperty, value); }
        }

        static DependencyProperty RecalculatingProperty =
            DependencyProperty.Register("Recalculating", typeof(bool), typeof(QueryResultView), new PropertyMetadata(false));

        /// <summary>
        /// Typed as Visibility rather than bool, default Visible, so it can be given straight to an
        /// element's Visibility without conversion.
        /// </summary>
        public Visibility NextStepsVisibility
        {
            get { return (Visibility)GetValue(NextStepsVisibilityProperty); }
            set { SetValue(NextStepsVisibilityProperty, value); }
        }

        static DependencyProperty NextStepsVisibilityProperty =
            DependencyProperty.Register("NextStepsVisibility", typeof(Visibility), typeof(QueryResultView), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// This template and QueryResultTemplate are DataTemplates that default to null, so until a
        /// host sets them there is no template to apply.
        /// </summary>
        public DataTemplate NoResultsReceivedTemplate
        {
            get { return (DataTemplate)GetValue(NoResultsReceivedTemplateProperty); }
            set { SetValue(NoResultsReceivedTemplateProperty, value); }
        }

        static DependencyProperty NoResultsReceivedTemplateProperty =
            DependencyProperty.Register("NoResultsReceivedTemplate", typeof(DataTemplate), typeof(QueryResultView), new PropertyMetadata(null));

        /// <summary>
        /// ErrorBannerStyle defaults to null; as with any Style, it has to match the type of the
        /// element it is applied to.
        /// </summary>
        public Style ErrorBannerStyle
        {
            get { return (Style)GetValue(ErrorBannerStyleProperty); }
            set { SetValue(ErrorBannerStyleProperty, value); }
        }

        static DependencyProperty ErrorBannerStyleProperty =
            DependencyProperty.Register("ErrorBannerStyle", typeof(Style), typeof(QueryResultView), new PropertyMetadata(null));

        /// <summary>
        /// Any ImageSource is accepted; the default null means no image is set.
        /// </summary>
        public ImageSource ErrorBannerImage
        {
            get { return (ImageSource)GetValue(ErrorBannerImageProperty); }
            set { SetValue(ErrorBannerImageProperty, value); }
        }

        static DependencyProperty ErrorBannerImageProperty =
            DependencyProperty.Register("ErrorBannerImage", typeof(ImageSource), typeof(QueryResultView), new PropertyMetadata(null));

        public DataTemplate QueryResultTemplate
        {
            get { return (DataTemplate)GetValue(QueryResultTemplateProperty); }
            set { SetValue(QueryResultTemplateProperty, value); }
        }

        static DependencyProperty QueryResultTemplateProperty =
            DependencyProperty.Register("QueryResultTemplate", typeof(DataTemplate), typeof(QueryResultView), new PropertyMetadata(null));

        /// <summary>
        /// Accepts any Brush, gradients included.
        /// </summary>
        public Brush ProgressIndicatorTextBrush
        {
            get { return (Brush)GetValue(ProgressIndicatorTextBrushProperty); }
            set { SetValue(ProgressIndicatorTextBrushProperty, value); }
        }

        static DependencyProperty ProgressIndicatorTextBrushProperty =
            DependencyProperty.Register("ProgressIndicatorTextBrush", typeof(Brush), typeof(QueryResultView), new PropertyMetadata(null));

        /// <summary>
        /// Typed as SolidColorBrush, unlike the text brush above, so only a single colour can be
        /// given here; default null.
        /// </summary>
        public SolidColorBrush ProgressRingForegroundBrush
        {
            get { return (SolidColorBrush)GetValue(ProgressRingForegroundBrushProperty); }
            set { SetValue(ProgressRingForegroundBrushProperty, value); }
        }

        static DependencyProperty ProgressRingForegroundBrushProperty =
            DependencyProperty.Register("ProgressRingForegroundBrush", typeof(SolidColorBrush), typeof(QueryResultView), new PropertyMetadata(null));

        /// <summary>
        /// ProgressBarStyle defaults to null like the other styles.
        /// </summary>
        public Style ProgressBarStyle
        {
            get { return (Style)GetValue(ProgressBarStyleProperty); }
            set { SetValue(ProgressBarStyleProperty, value); }
        }

        static DependencyProperty ProgressBarStyleProperty =
            DependencyProperty.Register("ProgressBarStyle", typeof(Style), typeof(QueryResultView), new PropertyMetadata(null));

        public QueryResultView()
        {
            this.InitializeComponent();
        }
    }
}
