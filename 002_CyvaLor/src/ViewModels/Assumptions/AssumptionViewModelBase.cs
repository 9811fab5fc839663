/*
 * Base for every assumption view model. It raises AssumptionSelected with a value string and two
 * flags, either from its lazily built command or from subclasses. Through IsBound it tracks
 * whether event wiring is active. BindEvents and UnbindEvents only flip that flag here, and
 * subclasses override them to attach their own handlers. The media-loading members report
 * completion and do nothing on download by default, so only types that hold media need to override
 * them.
 */
using System;
using CyvaLor.Core;
using CyvaLor.Components.Assumptions;

namespace CyvaLor.ViewModels.Assumptions
{
	public abstract class AssumptionViewModelBase : ObservableObject, IDisposable, IMediaContentObject, IEventBinder
	{
		public delegate void AssumptionSelectedEventHandler(Object sender, AssumptionSelectedEventArgs e);

		public class AssumptionSelectedEventArgs : EventArgs
		{
			public String AssumptionValue { get; set; }
			public bool ShouldPerformQuery { get; set; }
			public bool ShouldClearOtherAssumptions { get; set; }

			public AssumptionSelectedEventArgs(String assumptionValue, bool shouldPerformQuery = true, bool shouldClearOtherAssumptions = false)
			{
				AssumptionValue = assumptionValue;
				ShouldPerformQuery = shouldPerformQuery;
				ShouldClearOtherAssumptions = shouldClearOtherAssumptions;
			}
		}

		protected RelayCommand<AssumptionValue> _assumptionCommand;

		public event AssumptionSelectedEventHandler AssumptionSelected;

		private void OnRaiseAssumptionSelected(AssumptionSelectedEventArgs e)
		{
			if (AssumptionSelected != null)
				AssumptionSelected(this, e);
		}

		/// <summary>
		/// A null value raises nothing, while an empty string is still raised; subclasses override
		/// this to act before the event goes out.
		/// </summary>
		protected virtual void CheckAndRaiseAssumption(String av, bool performQuery = true, bool shouldClearOtherAssumptions = false)
		{
			if (av == null)
			{
				return;
			}
			OnRaiseAssumptionSelected(new AssumptionSelectedEventArgs(av, performQuery, shouldClearOtherAssumptions));
		}

		/// <summary>
		/// Skips the null check and forwards the arguments as given; containers use it to relay a
		/// child's event.
		/// </summary>
		protected void CheckAndRaiseAssumption(AssumptionSelectedEventArgs e)
		{
			OnRaiseAssumptionSelected(e);
		}

		/// <summary>
		/// Created on first access and reused afterwards.
		/// </summary>
		public System.Windows.Input.ICommand AssumptionCommand
		{
			get
			{
				if (_assumptionCommand == null)
				{
					// Each execution raises the parameter's Input with a query requested, reading
					// ShouldClearOtherAssumptions at the time the command runs rather than when it
					// was created.
					_assumptionCommand = new RelayCommand<AssumptionValue>((AssumptionValue param) =>
						{
							CheckAndRaiseAssumption(param.Input, true, ShouldClearOtherAssumptions);
						});
				}
				return _assumptionCommand;
			}
		}

		public bool ShouldClearOtherAssumptions { get; set; }

		/// <summary>
		/// Kept out of the XML, so objects read from XML start unbound.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public bool IsBound { get; set; }

		public virtual void BindEvents()
		{
			IsBound = true;
		}

		public virtual void UnbindEvents()
		{
			IsBound = false;
		}

		public virtual void Dispose()
		{

		}

		#region IMediaContentObject interface

		public virtual bool HasCompletedLoadingStructure()
		{
			return true;
		}

		public virtual bool HasCompletedLoadingContent()
		{
			return true;
		}

		public virtual void Download()
		{
			/* Do nothing, by default... */
		}

		#endregion
	}
}
