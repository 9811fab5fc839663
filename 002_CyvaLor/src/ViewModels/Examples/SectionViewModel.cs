/*
 * View models for a section of examples and its link variants, serializable to XML as a tree of
 * typed nodes. BindEvents subscribes the section to each child input's InputSelected, re-raises it
 * as its own event, and calls BindEvents on child binders. It also keeps this wiring in step as
 * the Nodes collection gains or loses items, and UnbindEvents undoes the same steps.
 * SectionLinkViewModel adds a link and a command that raises LinkSelected, and
 * RootSectionLinkViewModel adds an image source.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Input;
using System.Xml.Serialization;
using CyvaLor.Common;
using CyvaLor.Core;
using static CyvaLor.Core.Events.StringParameterEvent;

namespace CyvaLor.ViewModels.Examples
{
	public class SectionViewModel : TextExampleViewModel, IEventBinder
	{

		public event StringParameterEventHandler InputSelected;
		private void CheckAndRaiseInput(string str)
		{
			if (!string.IsNullOrEmpty(str) && null != InputSelected)
				InputSelected(this, new StringParameterEventArgs(str));
		}

		private ObservableCollection<TextExampleViewModel> _nodes = new ObservableCollection<TextExampleViewModel>();

		/// <summary>
		/// Each item's element name is chosen by its runtime type; for example, a CaptionViewModel
		/// is written as caption.
		/// </summary>
		[XmlArray("nodes")]
		[XmlArrayItem("sectionlink", typeof(SectionLinkViewModel))]
		[XmlArrayItem("input", typeof(InputViewModel))]
		[XmlArrayItem("caption", typeof(CaptionViewModel))]
		[XmlArrayItem("section", typeof(SectionViewModel))]
		[XmlArrayItem("rootsection", typeof(RootSectionLinkViewModel))]
		public ObservableCollection<TextExampleViewModel> Nodes
		{
			get { return _nodes; }
			set
			{
				SetBackingFieldAndNotify(ref _nodes, value);
			}
		}

		[XmlIgnore]
		public bool IsBound
		{
			get;
			set;
		}

		public SectionViewModel()
		{
		}

		protected void BindNodeEvents()
		{
			foreach (TextExampleViewModel vm in Nodes)
			{
				BindTextExampleViewModel(vm);
			}
		}

		protected void UnbindNodeEvents()
		{
			foreach (TextExampleViewModel vm in Nodes)
			{
				UnbindTextExampleViewModel(vm);
			}
		}

		/// <summary>
		/// Only InputViewModel children are subscribed to directly. Nested sections and links are
		/// reached through their own IEventBinder BindEvents.
		/// </summary>
		protected void BindTextExampleViewModel(TextExampleViewModel vm)
		{
			if (vm is InputViewModel)
			{
				(vm as InputViewModel).InputSelected += SectionViewModel_InputSelected;
			}
			if (vm is IEventBinder)
				(vm as IEventBinder).BindEvents();
		}

		protected void UnbindTextExampleViewModel(TextExampleViewModel vm)
		{
			if (vm is InputViewModel)
			{
				(vm as InputViewModel).InputSelected -= SectionViewModel_InputSelected;
			}
			if (vm is IEventBinder)
				(vm as IEventBinder).UnbindEvents();
		}

		public void BindEvents()
		{
			// The IsBound flag makes a second call return early, so it does not attach the
			// handlers again. UnbindEvents checks the same flag the other way.
			if (IsBound)
				return;

			this.PropertyChanged += SectionViewModel_PropertyChanged;
			Nodes.CollectionChanged += Nodes_CollectionChanged;

			BindNodeEvents();

			IsBound = true;
		}

		public void UnbindEvents()
		{
			if (!IsBound)
				return;

			this.PropertyChanged -= SectionViewModel_PropertyChanged;
			Nodes.CollectionChanged -= Nodes_CollectionChanged;

			UnbindNodeEvents();

			IsBound = false;
		}

		protected void Nodes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Added items are bound and removed items unbound only while the section itself is
			// bound.
			if (IsBound)
			{
				if (e.NewItems != null)
				{
					foreach (TextExampleViewModel vm in e.NewItems)
					{
						BindTextExampleViewModel(vm);
					}
				}

				if (e.OldItems != null)
				{
					foreach (TextExampleViewModel vm in e.OldItems)
					{
						UnbindTextExampleViewModel(vm);
					}
				}
			}
		}

		protected void SectionViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// When Nodes is replaced while bound, the new collection's change notifications are
			// hooked so that later additions get bound.
			if (e.PropertyName == "Nodes" && IsBound)
				Nodes.CollectionChanged += Nodes_CollectionChanged;
		}

		protected void SectionViewModel_InputSelected(object sender, StringParameterEventArgs e)
		{
			CheckAndRaiseInput(e.Value);
		}
	}

	public class SectionLinkViewModel : SectionViewModel 
	{
		private RelayCommand<string> _linkCommand;

		private string _link = "";
		public string Link
		{
			get
			{
				return _link;
			}
			set
			{
				SetBackingFieldAndNotify(ref _link, value);
			}
		}

		public ICommand LinkCommand
		{
			get
			{
				if (_linkCommand == null)
				{
					// The command parameter, not the Link property, is what gets passed to
					// LinkSelected.
					_linkCommand = new RelayCommand<string>(
						(param) =>
						{
							RaiseLinkSelected(param);
						});
				}

				return _linkCommand;
			}
		}

		public event StringParameterEventHandler LinkSelected;
		/// <summary>
		/// Unlike input selection, this event is raised even for a null or empty string.
		/// </summary>
		protected void RaiseLinkSelected(string s)
		{
			if (null != LinkSelected)
				LinkSelected(this, new StringParameterEventArgs(s));
		}
	}

	public class RootSectionLinkViewModel : SectionLinkViewModel
	{
		private string _imageSource = "";
		public string ImageSource
		{
			get { return _imageSource; }
			set
			{
				SetBackingFieldAndNotify(ref _imageSource, value);
			}
		}
	}
}
