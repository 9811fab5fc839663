/*
 * View model for a formula-style assumption container. It sorts its contained assumptions into
 * typed lists for display and exposes commands for submitting variable inputs and including a
 * variable. It also reports loading progress and downloads through its diagram. Submitting inputs
 * clears the formula-input assumptions from the shared QueryBuilder and raises each input value
 * again. A separate asynchronous path adds an assumption to QueryBuilder just long enough to build
 * a query URL, runs the query, and then swaps in the assumptions of the returned formula container
 * after copying over matching inputs. The typed lists are rebuilt whenever Assumptions changes and
 * whenever events are bound.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Xml.Serialization;
using CyvaLor.Common;
using CyvaLor.Components;
using CyvaLor.Components.Assumptions;
using CyvaLor.Core;
using CyvaLor.Core.Events;
using CyvaLor.WebCore;

namespace CyvaLor.ViewModels.Assumptions
{
	public class FormulaAssumptionViewModel : AssumptionContainerViewModel
	{
		/// <summary>
		/// Backing delegate for StateUpdated; the accessors below update it with compare-and-swap
		/// loops rather than a lock.
		/// </summary>
		private UpdateStateEvent.StateUpdatedEventHandler _stateUpdated;

		/// <summary>
		/// Raised when the state of this component has been updated.
		/// </summary>
		public event UpdateStateEvent.StateUpdatedEventHandler StateUpdated
		{
			// Lock-free add: if another thread changes _stateUpdated between the read and the swap,
			// CompareExchange returns the newer delegate and the loop retries with it.
			add
			{
				UpdateStateEvent.StateUpdatedEventHandler handler = _stateUpdated;
				UpdateStateEvent.StateUpdatedEventHandler prevHandler;
				UpdateStateEvent.StateUpdatedEventHandler newHandler;
				do
				{
					prevHandler = handler;
					newHandler = (UpdateStateEvent.StateUpdatedEventHandler)System.Delegate.Combine(prevHandler, value);
					handler = System.Threading.Interlocked.CompareExchange(ref _stateUpdated, newHandler, prevHandler);
				} while (handler != prevHandler);
			}
			// Mirrors the add loop: Delegate.Remove yields the list without the given handler, and
			// the swap retries until no other thread has changed the field in between.
			remove
			{
				UpdateStateEvent.StateUpdatedEventHandler handler = _stateUpdated;
				UpdateStateEvent.StateUpdatedEventHandler prevHandler;
				UpdateStateEvent.StateUpdatedEventHandler newHandler;
				do
				{
					prevHandler = handler;
					newHandler = (UpdateStateEvent.StateUpdatedEventHandler)System.Delegate.Remove(prevHandler, value);
					handler = System.Threading.Interlocked.CompareExchange(ref _stateUpdated, newHandler, prevHandler);
				} while (handler != prevHandler);
			}
		}

		/// <summary>
		/// Invokes every subscribed handler with this instance as the argument, and does nothing
		/// when there are no subscribers.
		/// </summary>
		protected void RaiseStateUpdated()
		{
			if (_stateUpdated != null)
			{
				_stateUpdated(this);
			}
		}
		/// <summary>
		/// Both commands are created lazily on the first read of their property, and that same
		/// instance is returned on every later read.
		/// </summary>
		protected RelayCommand _assumptionInputCommand;
		protected RelayCommand<AssumptionValue> _formulaVariableIncludeCommand;

		public ICommand AssumptionInputCommand
		{
			get
			{
				if (_assumptionInputCommand == null)
				{
					_assumptionInputCommand = new RelayCommand(() =>
					{
						this.ProcessVariableAssumptions();
					});
				}
				return _assumptionInputCommand;
			}
		}

		public ICommand FormulaVariableIncludeCommand
		{
			get
			{
				if (_formulaVariableIncludeCommand == null)
				{
					_formulaVariableIncludeCommand = new RelayCommand<AssumptionValue>(a =>
					{
						this.RaiseVariableIncludeAsAssumption(a);
					});
				}
				return _formulaVariableIncludeCommand;
			}
		}

		/// <summary>
		/// Set for the whole of RetrieveFormulaVariableInclude; while it is true, further calls
		/// return at once, so only one include request runs at a time.
		/// </summary>
		private bool _isRequestingInclude = false;
		public bool IsRequestingInclude
		{
			get { return _isRequestingInclude; }
			set { SetBackingFieldAndNotify(ref _isRequestingInclude, value); }
		}

		/// <summary>
		/// Starts non-null, but the setter accepts null, which is why the loading and download
		/// methods check for it.
		/// </summary>
		private FormulaDiagramViewModel _diagram = new FormulaDiagramViewModel();
		public FormulaDiagramViewModel Diagram
		{
			get { return _diagram; }
			set { SetBackingFieldAndNotify(ref _diagram, value); }
		}

		/// <summary>
		/// Solves, Selects, Inputs, Options and Includes are derived from Assumptions by
		/// RebuildAssumptionsLists and are excluded from XML serialization; they are replaced, not
		/// edited, on each rebuild.
		/// </summary>
		private ObservableCollection<AssumptionViewModelBase> _solves = new ObservableCollection<AssumptionViewModelBase>();
		[XmlIgnore]
		public ObservableCollection<AssumptionViewModelBase> Solves
		{
			get { return _solves; }
			set { SetBackingFieldAndNotify(ref _solves, value); }
		}

		private ObservableCollection<AssumptionViewModelBase> _selects = new ObservableCollection<AssumptionViewModelBase>();
		[XmlIgnore]
		public ObservableCollection<AssumptionViewModelBase> Selects
		{
			get { return _selects; }
			set { SetBackingFieldAndNotify(ref _selects, value); }
		}

		private ObservableCollection<AssumptionViewModelBase> _inputs = new ObservableCollection<AssumptionViewModelBase>();
		[XmlIgnore]
		public ObservableCollection<AssumptionViewModelBase> Inputs
		{
			get { return _inputs; }
			set { SetBackingFieldAndNotify(ref _inputs, value); }
		}

		private ObservableCollection<AssumptionViewModelBase> _options = new ObservableCollection<AssumptionViewModelBase>();
		[XmlIgnore]
		public ObservableCollection<AssumptionViewModelBase> Options
		{
			get { return _options; }
			set { SetBackingFieldAndNotify(ref _options, value); }
		}

		private ObservableCollection<AssumptionViewModelBase> _includes = new ObservableCollection<AssumptionViewModelBase>();
		[XmlIgnore]
		public ObservableCollection<AssumptionViewModelBase> Includes
		{
			get { return _includes; }
			set { SetBackingFieldAndNotify(ref _includes, value); }
		}

		protected override void AssumptionsContainer_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			base.AssumptionsContainer_CollectionChanged(sender, e);
			// Runs after the base handling so the typed lists reflect the collection's new
			// contents on every add, remove or reset.
			this.RebuildAssumptionsLists();
		}

		/// <summary>
		/// Structure needs no further loading here, so it is always reported as complete.
		/// </summary>
		public override bool HasCompletedLoadingStructure() 
		{ 
			return true; 
		}

		/// <summary>
		/// A null Diagram, or one without an image, counts as loaded, and so does one whose content
		/// has loaded.
		/// </summary>
		public override bool HasCompletedLoadingContent()
		{
			//Check the diagram
			if (Diagram != null && Diagram.Image != null && !Diagram.HasCompletedLoadingContent())
			{
				return false;
			}
			return true;
		}

		public override void Download()
		{
			// Only the diagram is downloaded; contained assumptions are not downloaded from here.
			if (Diagram != null) { Diagram.Download(); }
		}

		public override void BindEvents()
		{
			// The IsBound guard makes a second call return early, so contained assumptions are
			// never bound twice.
			if (IsBound) { return; }
			base.BindEvents();
			//Check each of the assumption view models we contain
			foreach (AssumptionViewModelBase avm in Assumptions)
			{
				avm.BindEvents();
			}
			// Rebuilt after binding so the typed lists match Assumptions even if it changed while
			// events were unbound.
			this.RebuildAssumptionsLists();
		}

		public override void UnbindEvents()
		{
			// Returns early when not bound; the typed lists are left as they are on unbind.
			if (!IsBound) { return; }
			base.UnbindEvents();
			//Uncheck each of the assumptions
			foreach (AssumptionViewModelBase avm in Assumptions)
			{
				avm.UnbindEvents();
			}
		}

		/// <summary>
		/// Sorts Assumptions into five fresh lists and then publishes them, so each list keeps the
		/// order of Assumptions.
		/// </summary>
		protected void RebuildAssumptionsLists()
		{
			//Step through all the assumptions and build);
			List<AssumptionViewModelBase> includes = new List<AssumptionViewModelBase>();
			List<AssumptionViewModelBase> solves = new List<AssumptionViewModelBase>();
			List<AssumptionViewModelBase> inputs = new List<AssumptionViewModelBase>();
			List<AssumptionViewModelBase> selects = new List<AssumptionViewModelBase>();
			List<AssumptionViewModelBase> options = new List<AssumptionViewModelBase>();
			foreach (AssumptionViewModelBase avm in Assumptions)
			{
				// The first matching type test wins, so an assumption lands in at most one list;
				// both variable-input kinds go to Inputs, and assumptions matching none of the
				// tests appear in no list.
				if (avm is FormulaVariableIncludeViewModel) { includes.Add(avm); }
				else if (avm is FormulaSolveViewModel) { solves.Add(avm); }
				else if (avm is FormulaVariableInputViewModel) { inputs.Add(avm); }
				else if (avm is FormulaVariableInputSelectViewModel) { inputs.Add(avm); }
				else if (avm is FormulaSelectViewModel) { selects.Add(avm); }
				else if (avm is FormulaOptionViewModel) { options.Add(avm); }
			}
			// Each setter assigns a new collection, which raises its own change notification for
			// bindings that watch the property.
			this.Includes = new ObservableCollection<AssumptionViewModelBase>(includes);
			this.Solves = new ObservableCollection<AssumptionViewModelBase>(solves);
			this.Inputs = new ObservableCollection<AssumptionViewModelBase>(inputs);
			this.Selects = new ObservableCollection<AssumptionViewModelBase>(selects);
			this.Options = new ObservableCollection<AssumptionViewModelBase>(options);
		}

		private void ProcessVariableAssumptions()
		{
			//Make sure that atleast one thing has been taken out of default
			bool atLeastOneNotDefault = false;
			// Only FormulaVariableInputViewModel entries are checked and submitted; the
			// input-select variant is not.
			List<FormulaVariableInputViewModel> fvivms = new List<FormulaVariableInputViewModel>();
			foreach (AssumptionViewModelBase a in this.Assumptions)
			{
				if (a is FormulaVariableInputViewModel)
				{
					FormulaVariableInputViewModel fvivm = a as FormulaVariableInputViewModel;
					if (fvivm.InputValue != fvivm.DefaultValue) { atLeastOneNotDefault = true; }
					fvivms.Add(fvivm);
				}
			}
			
			// If every input still equals its default, QueryBuilder is left untouched and nothing
			// is raised.
			if (!atLeastOneNotDefault) { return; }

			//Get the default values for the inputs, put them in the querybuilder and then perform the query
			CyvaLor.WebCore.QueryBuilder.Instance.RemoveAssumptionsWithPrefix(QueryBuilder.FormulaInputPrefix);
			// The prefix removal just above means each submission carries only the current inputs;
			// inputs are raised in order, and the second argument is true only for the last one,
			// so with three inputs only index 2 passes true.
			for (int i = 0; i < fvivms.Count; i++)
			{
				CheckAndRaiseAssumption(fvivms[i].InputValue, i == fvivms.Count - 1, false);
			}
		}

		private async void RetrieveFormulaVariableInclude(AssumptionValue av)
		{
			// Re-entry guard; the flag is cleared in the finally block below.
			if (IsRequestingInclude) { return; }
			IsRequestingInclude = true;

			try
			{
				//Add the desired input
				QueryBuilder.Instance.AddAssumption(av.Input);
				// The requester takes the URL built while av.Input is present; the assumption is
				// removed right after, before the await, so it does not stay in the shared
				// QueryBuilder during or after the query.
				QueryResultRequester qrr = new QueryResultRequester(QueryBuilder.Instance.Url);
				QueryBuilder.Instance.RemoveAssumption(av.Input);

				//Get the query result
				CyvaLor.Components.QueryResult qr = await qrr.performQuery();
				// The result view model is disposed when this block ends, after its assumptions
				// have been read.
				using (QueryResultViewModel qrvm = ViewModelFactory.CreateViewModel(qr))
				{
					//Retrieve the assumptions
					ObservableCollection<AssumptionViewModelBase> qrvmAssumptions = qrvm.Assumptions;
					//attempt to cast the collection to an assumption container viewmodel
					FormulaAssumptionViewModel containerViewModel = null;
					// Only the first FormulaAssumptionViewModel in the result is used; any later
					// ones are ignored.
					if (qrvm.Assumptions != null)
					{
						foreach (AssumptionViewModelBase avm in qrvmAssumptions)
						{
							if (avm is FormulaAssumptionViewModel)
							{
								containerViewModel = (avm as FormulaAssumptionViewModel);
								break;
							}
						}
					}

					// With no formula container in the result, Assumptions is left unchanged.
					if (containerViewModel != null)
					{
						//Check former inputs from the current viewmodels to the new ones
						foreach (AssumptionViewModelBase avm in this.Assumptions)
						{
							FormulaVariableInputViewModel fvivm = avm as FormulaVariableInputViewModel;
							if (fvivm != null)
							{
								foreach (AssumptionViewModelBase bvm in containerViewModel.Assumptions)
								{
									FormulaVariableInputViewModel gvivm = bvm as FormulaVariableInputViewModel;
									if (gvivm != null)
									{
										// Inputs are matched by Description; every new input with
										// the same Description takes the old input value, and new
										// inputs without a match keep their own values.
										if (gvivm.Description == fvivm.Description)
										{
											gvivm.Input = fvivm.Input;
										}
									}
								}
							}
							
						}
						//Raise it to the parent
						this.Assumptions = containerViewModel.Assumptions;
					}
				}
			}
			catch (Exception) { }
			finally
			{
				// Any exception from the try block is discarded by the empty catch, and this still
				// clears the flag and raises StateUpdated, whether or not Assumptions was
				// replaced.
				IsRequestingInclude = false;
				RaiseStateUpdated();
			}
		}

		private void RaiseVariableIncludeAsAssumption(AssumptionValue av)
		{
			// Wraps av.Input in selected-event arguments with the flags true and false and passes
			// them to CheckAndRaiseAssumption; no query is run here.
			this.CheckAndRaiseAssumption(new AssumptionViewModelBase.AssumptionSelectedEventArgs(av.Input, true, false));
		}
	}
}
