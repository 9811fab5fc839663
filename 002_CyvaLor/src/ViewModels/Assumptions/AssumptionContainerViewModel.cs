/*
 * Groups child assumptions into one observable list and relays each child's selection upward as
 * this container's own AssumptionSelected event. When read from XML, the element name picks each
 * child's concrete type. Binding subscribes to every child, copies the container's
 * ShouldClearOtherAssumptions setting down to it and binds it, then watches the list so that
 * children added or removed later are bound or unbound to match. The IsBound flag inherited from
 * the base keeps binding and unbinding from running twice in a row.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.Collections.Specialized;
using CyvaLor.Core;

namespace CyvaLor.ViewModels.Assumptions
{
	public abstract class AssumptionContainerViewModel : AssumptionViewModelBase 
	{
		#region Fields

		private ObservableCollection<AssumptionViewModelBase> _assumptions;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Each XmlElement attribute maps one element name to a concrete child type; an element
		/// whose name is not listed here is not read into this list.
		/// </summary>
		[XmlElement("formulaselect", typeof(FormulaSelectViewModel))]
		[XmlElement("formulavarselect", typeof(FormulaVariableInputSelectViewModel))]
		[XmlElement("formulaoption", typeof(FormulaOptionViewModel))]
		[XmlElement("template", typeof(TemplatedAssumptionViewModel))]
		[XmlElement("formulasolve", typeof(FormulaSolveViewModel))]
		[XmlElement("formulaassumption", typeof(FormulaAssumptionViewModel))]
		[XmlElement("formulainclude", typeof(FormulaVariableIncludeViewModel))]
		[XmlElement("descriptionassumption", typeof(DescriptionAssumptionViewModel))]
		[XmlElement("clashassumption", typeof(ClashAssumptionViewModel))]
		[XmlElement("subcategoryassumption", typeof(SubCategoryAssumptionViewModel))]
		[XmlElement("formulainput", typeof(FormulaVariableInputViewModel))]
		public ObservableCollection<AssumptionViewModelBase> Assumptions
		{
			get { return _assumptions; }
			set { SetBackingFieldAndNotify(ref _assumptions, value); }
		}

		#endregion Properties

		#region Manage Assumption Value Events

		/// <summary>
		/// Expects Assumptions to be set before binding, since the list is walked without a null
		/// check.
		/// </summary>
		protected void BindAssumptionEvents()
		{
			foreach (AssumptionViewModelBase a in _assumptions)
			{
				a.AssumptionSelected += AssumptionSelectedEvent;
				a.ShouldClearOtherAssumptions = ShouldClearOtherAssumptions;
				a.BindEvents();
			}

			_assumptions.CollectionChanged += AssumptionsContainer_CollectionChanged;
		}

		protected void UnbindAssumptionEvents()
		{
			foreach (AssumptionViewModelBase a in _assumptions)
			{
				a.AssumptionSelected -= AssumptionSelectedEvent;
				a.UnbindEvents();
			}

			_assumptions.CollectionChanged -= AssumptionsContainer_CollectionChanged;
		}

		public override void BindEvents()
		{
			if (IsBound)
				return;

			// The base call sets IsBound first, so collection changes raised after the
			// subscription below are treated as bound.
			base.BindEvents();
			BindAssumptionEvents();
		}

		public override void UnbindEvents()
		{
			if (!IsBound)
				return;

			base.UnbindEvents();
			UnbindAssumptionEvents();
		}

		/// <summary>
		/// New children always take the container's clear setting, even while unbound, but they are
		/// subscribed and bound only while the container is bound; removed children are unbound
		/// only in that state too.
		/// </summary>
		protected virtual void AssumptionsContainer_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.NewItems != null)
			{
				foreach (Object o in e.NewItems)
				{
					AssumptionViewModelBase a = o as AssumptionViewModelBase;
					a.ShouldClearOtherAssumptions = ShouldClearOtherAssumptions;

					if (IsBound)
					{
						a.AssumptionSelected += AssumptionSelectedEvent;
						a.BindEvents();
					}
				}
			}
			if (e.OldItems != null)
			{
				if (IsBound)
				{
					foreach (Object o in e.OldItems)
					{
						AssumptionViewModelBase a = o as AssumptionViewModelBase;
						a.AssumptionSelected -= AssumptionSelectedEvent;
						a.UnbindEvents();
					}
				}
			}
		}

		/// <summary>
		/// Passes the child's arguments on unchanged, so the value and both flags the child chose
		/// reach this container's listeners, and nested containers chain the event further up.
		/// </summary>
		protected void AssumptionSelectedEvent(object sender, AssumptionSelectedEventArgs e)
		{
			CheckAndRaiseAssumption(e);
		}

		#endregion
	}
}
