/*
 * View model for one example page. It loads other pages through ExamplesLoader and copies their
 * category and nodes into itself, so one instance stays bound to the view while the pages change.
 * The node view models' link and input events are routed to its own handlers. These re-raise them
 * as SectionSelected or InputSelected, or load the linked page when nothing handles
 * SectionSelected. IsBound keeps handlers from being attached twice. UpdateViewModel unbinds,
 * swaps the content and rebinds in that order.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Xml.Serialization;
using Windows.UI.Xaml.Controls;
using CyvaLor.Core;
using CyvaLor.Core.Events;
using CyvaLor.Examples;

namespace CyvaLor.ViewModels.Examples
{
    public class ExamplePageViewModel : ObservableObject, IDisposable, IEventBinder
    {
        #region Events

        public event StringParameterEvent.StringParameterEventHandler InputSelected;
        /// <summary>
        /// Null or empty inputs are dropped without raising.
        /// </summary>
        private void CheckAndRaiseInput(string str)
        {
            if (!String.IsNullOrEmpty(str))
            {
                if (InputSelected != null)
                {
                    InputSelected(this, new StringParameterEvent.StringParameterEventArgs(str));
                }
            }
        }

        public event StringParameterEvent.StringParameterEventHandler SectionSelected;
        /// <summary>
        /// Returns true only when a subscriber received the event. A false result tells
        /// LinkSelectedHandler to navigate by itself.
        /// </summary>
        private bool CheckAndRaiseSection(string str)
        {
            if (!String.IsNullOrEmpty(str))
            {
                if (SectionSelected != null)
                {
                    SectionSelected(this, new StringParameterEvent.StringParameterEventArgs(str));
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region Properties

        public double? ScrollOffset
        {
            get { return _scrollOffset; }
            set { SetBackingFieldAndNotify(ref _scrollOffset, value); }
        }

        private double? _scrollOffset = null;

        /// <summary>
        /// Not serialized, so a deserialized page starts unbound and must be bound before its node
        /// events reach this page.
        /// </summary>
        [XmlIgnore]
        public bool IsBound { get; set; }

        private string _category = "";
        public string Category
        {
            get { return _category; }
            set { SetBackingFieldAndNotify(ref _category, value); }
        }

        private ObservableCollection<string> _breadcrumbTrail = new ObservableCollection<string>();
        public ObservableCollection<string> BreadcrumbTrail { 
            get { return _breadcrumbTrail; }
            set { SetBackingFieldAndNotify(ref _breadcrumbTrail, value); }
        }

        /// <summary>
        /// Built on every read. Example: trail ["Home","Colors"] with Category "Red" gives "HOME
        /// &gt; COLORS &gt; RED".
        /// </summary>
        public string BreadcrumbString
        {
            get
            {
                String bs = "";
                foreach(String s in BreadcrumbTrail)
                {
                    bs += s + " > ";
                }

                bs += this.Category;

                return (bs.ToUpper());
            }
        }

        private ObservableCollection<TextExampleViewModel> _nodes = new ObservableCollection<TextExampleViewModel>();
        /// <summary>
        /// The XML element name for each node chooses which view model subtype is created during
        /// deserialization.
        /// </summary>
        [XmlArrayAttribute("nodes")]
        [XmlArrayItemAttribute("section", typeof(SectionViewModel))]
        [XmlArrayItemAttribute("sectionlink", typeof(SectionLinkViewModel))]
        [XmlArrayItemAttribute("rootsection", typeof(RootSectionLinkViewModel))]
        [XmlArrayItemAttribute("input", typeof(InputViewModel))]
        [XmlArrayItemAttribute("caption", typeof(CaptionViewModel))]
        public ObservableCollection<TextExampleViewModel> Nodes
        {
            get { return _nodes; }
            set { SetBackingFieldAndNotify(ref _nodes, value); }
        }

        public String FileName { get; set; }
        #endregion

        readonly ExamplesLoader _loader;
        public ExamplePageViewModel() : this(false) { }
        /// <summary>
        /// For the root page, loading is started here but not awaited, so the nodes arrive after
        /// construction returns.
        /// </summary>
        public ExamplePageViewModel(bool isRoot)
        {
            _loader = ExamplesLoader.Instance;
            BreadcrumbTrail = new ObservableCollection<string>();

            if (isRoot)
            {
                LoadRootPage();
            }
        }

        private RelayCommand<string> _breadcrumbCommand;
        public ICommand BreadcrumbCommand
        {
            get
            {
                if (_breadcrumbCommand == null)
                {
                    // Breadcrumbs share the link path. A crumb either raises SectionSelected or
                    // loads that page.
                    _breadcrumbCommand = new RelayCommand<string>(
                        param => 
                        {
                            LinkSelectedHandler(this, new StringParameterEvent.StringParameterEventArgs(param));
                        }
                    );
                }

                return _breadcrumbCommand;
            }
        }

        /// <summary>
        /// Callers cannot await async void, and exceptions from the loader do not reach them.
        /// </summary>
        public async void LoadRootPage()
        {
            ExamplePageViewModel page = await _loader.getExamplePage(ExamplesLoader.RootPageName);
            UpdateViewModel(page);
        }

        public async void LoadPage(string name)
        {
            ExamplePageViewModel page = await _loader.getExamplePage(name);
            UpdateViewModel(page);
        }

        /// <summary>
        /// A null page, such as from a failed load, leaves the current content as it is. The loaded
        /// page is unbound so its nodes report only to this instance. The node objects are shared,
        /// not copied. BreadcrumbTrail is left unchanged.
        /// </summary>
        protected void UpdateViewModel(ExamplePageViewModel viewModel)
        {
            if (viewModel == null)
            {
                return;
            }

            UnbindEvents();
            viewModel.UnbindEvents();

            Category = viewModel.Category;
            Nodes = new ObservableCollection<TextExampleViewModel>(viewModel.Nodes);

            BindEvents();
        }

        private void BindExampleNodeEvents(TextExampleViewModel vm)
        {
            // Only the first matching type branch attaches handlers. Nodes that also implement
            // IEventBinder then bind their own events.
            if (vm is SectionLinkViewModel)
            {
                var slvm = vm as SectionLinkViewModel;
                slvm.LinkSelected += LinkSelectedHandler;
                slvm.InputSelected += InputSelectedHandler;
            }
            else if (vm is SectionViewModel)
            {
                var svm = vm as SectionViewModel;
                svm.InputSelected += InputSelectedHandler;
            }
            else if (vm is InputViewModel)
            {
                (vm as InputViewModel).InputSelected += InputSelectedHandler;
            }

            if (vm is IEventBinder)
            {
                var binder = vm as IEventBinder;
                binder.BindEvents();
            }
        }

        private void UnbindExampleNodeEvents(TextExampleViewModel vm)
        {
            if (vm is SectionLinkViewModel)
            {
                var slvm = vm as SectionLinkViewModel;
                slvm.LinkSelected -= LinkSelectedHandler;
                slvm.InputSelected -= InputSelectedHandler;
            }
            else if (vm is SectionViewModel)
            {
                var svm = vm as SectionViewModel;
                svm.InputSelected -= InputSelectedHandler;
            }
            else if (vm is InputViewModel)
            {
                var ivm = vm as InputViewModel;
                ivm.InputSelected -= InputSelectedHandler;
            }

            if (vm is IEventBinder)
            {
                var binder = vm as IEventBinder;
                binder.UnbindEvents();
            }
        }

        /// <summary>
        /// Walks the current Nodes, so it must run before Nodes is replaced, or the old nodes keep
        /// their handlers.
        /// </summary>
        public void UnbindEvents()
        {
            if (!IsBound)
            {
                return;
            }

            foreach(TextExampleViewModel nvm in Nodes)
            {
                UnbindExampleNodeEvents(nvm);
            }
            
            IsBound = false;
        }

        public void BindEvents()
        {
            if (IsBound)
            {
                return;
            }

            foreach (TextExampleViewModel nvm in Nodes)
            {
                BindExampleNodeEvents(nvm);
            }

            IsBound = true;
        }

        #region Event Handlers
        /// <summary>
        /// Prefers an external SectionSelected handler. Without one, the page loads the linked
        /// content into itself.
        /// </summary>
        protected void LinkSelectedHandler(object sender, StringParameterEvent.StringParameterEventArgs e)
        {
            var str = e.Value;
            if (!CheckAndRaiseSection(str))
            {
                LoadPage(str);
            }
        }

        protected void InputSelectedHandler(object sender, StringParameterEvent.StringParameterEventArgs e)
        {
            CheckAndRaiseInput(e.Value);
        }
        #endregion

        /// <summary>
        /// Detaches every node whatever the IsBound value, and leaves IsBound as it was.
        /// </summary>
        public void Dispose()
        {
            if (Nodes != null)
            {
                foreach (TextExampleViewModel nvm in this.Nodes)
                {
                    UnbindExampleNodeEvents(nvm);
                }
            }
        }
    }
}
