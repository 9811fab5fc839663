/*
 * Turns a list of assumption values into RenderValues, a flat sequence of text pieces and values
 * for display. That sequence holds the pre-template text, the first values joined by " or ", a
 * single nested list for a combo box, and optionally the post-template text. Binding subscribes to
 * the values list and to this object's own property changes, then rebuilds at once. Later changes
 * to the values or to either template trigger a rebuild, while a new SelectedIndex raises the
 * matching combo entry as the selected assumption. The subclasses at the end only adjust the
 * layout flags, and one of them also removes its category's values from the query builder before
 * raising.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using CyvaLor.Components.Assumptions;

namespace CyvaLor.ViewModels.Assumptions
{
	public class TemplatedAssumptionViewModel : AssumptionViewModelBase 
	{
		#region Fields

		protected String _preTemplate;
		protected String _postTemplate;
		protected String _preItemTemplate;
		protected String _postItemTemplate;
		/// <summary>
		/// Indexes ComboValues, divider objects included, not Values.
		/// </summary>
		protected int _selectedIndex;
		protected ObservableCollection<AssumptionValue> _allValues;
		protected ObservableCollection<Object> _renderValues;

		#endregion Fields

		#region Properties

		public String PreTemplate
		{
			get { return _preTemplate; } 
			set { SetBackingFieldAndNotify(ref _preTemplate, value); }
		}
		public String PostTemplate
		{
			get { return _postTemplate; }
			set { SetBackingFieldAndNotify(ref _postTemplate, value); }
		}
		public String PreItemTemplate
		{
			get { return _preItemTemplate; }
			set { SetBackingFieldAndNotify(ref _preItemTemplate, value); }
		}
		public String PostItemTemplate
		{
			get { return _postItemTemplate; }
			set { SetBackingFieldAndNotify(ref _postItemTemplate, value); }
		}

		public int SelectedIndex
		{
			get { return _selectedIndex; }
			set { SetBackingFieldAndNotify(ref _selectedIndex, value); }
		}

		public ObservableCollection<AssumptionValue> Values
		{
			get { return _allValues; }
			set { SetBackingFieldAndNotify(ref _allValues, value); }
		}

		[XmlIgnore]
		public ObservableCollection<Object> RenderValues
		{
			get { return _renderValues; }
			set { SetBackingFieldAndNotify(ref _renderValues, value); }
		}

		[XmlIgnore]
		public List<Object> ComboValues { get; set; }

		/// <summary>
		/// A list with at most this many values is shown fully inline with no combo; the default of
		/// -1 is below any count, so by default every list goes to the combo path.
		/// </summary>
		public int EnumerationLimit { get; set; }
		/// <summary>
		/// How many leading values stay inline when the combo path is taken.
		/// </summary>
		public int NumberToDisplayEnumerated { get; set; }
		/// <summary>
		/// When true, the pre-template is cut after its first period and the post-template is left
		/// out of RenderValues.
		/// </summary>
		public bool StripTemplateText { get; set; }
		/// <summary>
		/// Puts a divider object between combo entries, but not after the last one.
		/// </summary>
		public bool AddComboValueDivider { get; set; }
		/// <summary>
		/// Enables rewriting each value's Description with the item templates.
		/// </summary>
		public bool AddTemplateToComboItems { get; set; }

		#endregion Properties

		public TemplatedAssumptionViewModel()
		{
			RenderValues = new ObservableCollection<Object>();
			EnumerationLimit = -1;
			NumberToDisplayEnumerated = 0;
			StripTemplateText = true;
			AddComboValueDivider = true;
			AddTemplateToComboItems = true;
		}

		#region Manage Values Events

		protected void BindValuesEvents()
		{
			if (Values == null)
			{
				return;
			}
			Values.CollectionChanged += Values_CollectionChanged;
		}

		protected void UnbindValuesEvents()
		{
			if (Values == null)
			{
				return;
			}
			Values.CollectionChanged -= Values_CollectionChanged;
		}

		public override void BindEvents()
		{
			if (IsBound)
				return;

			base.BindEvents();

			BindValuesEvents();

			//Add property changed event listener
			PropertyChanged += TemplatedAssumptionViewModel_PropertyChanged;

			// Rebuilds at once so that RenderValues reflects values set before any listener was
			// attached.
			RebuildValuesLists();
		}

		public override void UnbindEvents()
		{
			if (!IsBound)
				return;

			base.UnbindEvents();

			UnbindValuesEvents();

			//Remove property changed event listener
			PropertyChanged -= TemplatedAssumptionViewModel_PropertyChanged;
		}

		/// <summary>
		/// Does nothing when Values is null, leaving RenderValues as it was; otherwise it first
		/// templates the descriptions and then lays out RenderValues and ComboValues from scratch.
		/// </summary>
		protected void RebuildValuesLists()
		{
			if (Values == null)
			{
				return;
			}

			if (AddTemplateToComboItems)
			{
		   	    // PreItemTemplate is recomputed from PreTemplate on every rebuild, overwriting any
		   	    // value set directly.
		   	    if (!String.IsNullOrEmpty(PreTemplate))
				{
					String preTemplateText = PreTemplate;
					// The text after the first period and its separator character. Example:
					// "Assuming x. Use y" gives "Use y"; without a period it is the whole text.
					int pos = preTemplateText.IndexOf('.');
					PreItemTemplate = preTemplateText.Substring(pos < 0 ? 0 : Math.Min(pos + 2, preTemplateText.Length)).Trim();
				}
		        if (!String.IsNullOrEmpty(PostTemplate))
		        {
		            PostItemTemplate = PostTemplate.Trim();
		        }

		        //Add a nice space separator to better match above the PreItemTemplate
		        String preItemTemplate = (String.IsNullOrEmpty(PreItemTemplate))
		                                    ? ""
		                                    : PreItemTemplate.Trim() + " ";
		        String postItemTemplate = (String.IsNullOrEmpty(PostItemTemplate))
		                                    ? ""
		                                    : " " + PostItemTemplate.Trim();

		        if ((!String.IsNullOrEmpty(preItemTemplate)) || (!String.IsNullOrEmpty(postItemTemplate)))
				{
					// Descriptions are changed in place on the AssumptionValue objects themselves,
					// so anything else holding them sees the templated text.
					foreach (AssumptionValue av in Values)
					{
						if ((av == null) || String.IsNullOrEmpty(av.Description))
						{
							continue;
						}

		                // Skips descriptions already templated, so rebuilding repeatedly does not
		                // stack the templates.
		                if (!av.Description.StartsWith(preItemTemplate) || !av.Description.EndsWith(postItemTemplate))
					    {
						    av.Description = preItemTemplate + av.Description.Trim() + postItemTemplate;
					    }
					}
				}
			}

			//Enumerate only a fixed number of the available options
			List<AssumptionValue> renderValues = new List<AssumptionValue>();						
			{
				// Stays empty in combo mode unless values fall past the inline count, and is
				// nulled in inline mode.
				List<Object> comboValues = new List<Object>();

				if (RenderValues != null)
				{
					RenderValues.Clear();
				}

				//Add the Pre Template if provided
				{
					String templateText;

					// Example with stripping: "Assuming x. Use y" gives "Assuming x."; a template
					// with no period gives Substring(0, 0), an empty string, which is still added.
					if (!String.IsNullOrEmpty(PreTemplate))
					{
						templateText = PreTemplate;
						if (StripTemplateText)
						{
							templateText = templateText.Substring(0, templateText.IndexOf('.') + 1);
						}
						RenderValues.Add(templateText);
					}
				}

				//Set up the list of render objects
				if (Values.Count <= EnumerationLimit)
				{
					// Inline mode: every value is shown and ComboValues ends up null, so changing
					// SelectedIndex raises nothing.
					renderValues = new List<AssumptionValue>(Values);
					comboValues = null;
				}
				else
				{
					//If there are a lot of these, show X initially
					//Provide a combo box for the rest
					for (int i = 0; i < Values.Count; i++)
					{
						// Example: five values with two inline and dividers on give inline v0, v1
						// and combo v2, divider, v3, divider, v4.
						if (i < NumberToDisplayEnumerated)
						{
							renderValues.Add(Values[i]);
							continue;
						}
						comboValues.Add(Values[i]);
						if ((AddComboValueDivider) && (i < (Values.Count - 1)))
						{
							comboValues.Add(new ComboDivider());
						}
					}
				}

				//Add the render objects + combo box
				bool first = true;
				// The pre-template text is not followed by " or "; only the values are joined, as
				// in pre-text, v0, " or ", v1.
				foreach (Object value in renderValues)
				{
					if (first)
					{
						first = false;
					}
					else
					{
						RenderValues.Add(" or ");
					}
					RenderValues.Add(value);
				}
				// An empty combo list adds nothing, so no trailing " or " appears.
				if ((comboValues != null) && (comboValues.Count > 0))
				{
					if (renderValues.Count > 0)
					{
						RenderValues.Add(" or ");
					}
					// The whole combo list goes in as a single item, so RenderValues holds a
					// nested list.
					RenderValues.Add(comboValues);
				}


				//Add the Post Template if provided
				if ((!StripTemplateText) && (!String.IsNullOrEmpty(PostTemplate)))
				{
					RenderValues.Add(PostTemplate);
				}

				// Stored so that SelectedIndex looks up the same list that was rendered, dividers
				// included.
				ComboValues = comboValues;
			}
		}

		#endregion

		#region Property Changed Event Handler

		/// <summary>
		/// Spaces are removed from the property name before it is compared.
		/// </summary>
		protected void TemplatedAssumptionViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			String propertyName = e.PropertyName.Replace(" ", "");
			if (propertyName == "SelectedIndex")
			{
				// Raises only when the index is in range and the entry is a value, so index -1 or
				// a divider raises nothing.
				if ((SelectedIndex > -1) && (ComboValues != null) && (ComboValues.Count > SelectedIndex))
				{
					if (!(ComboValues[SelectedIndex] is AssumptionValue))
					{
						return;
					}
					AssumptionValue av = ComboValues[SelectedIndex] as AssumptionValue;
					CheckAndRaiseAssumption(av.Input, true, ShouldClearOtherAssumptions);
				}
				return;
			}

			// Only these two names trigger a rebuild, so setting PreItemTemplate inside a rebuild
			// does not start another one.
			if ((propertyName == "PreTemplate") || (propertyName == "PostTemplate"))
			{
				RebuildValuesLists();
				return;
			}
			return;
		}

		#endregion

		#region Event Handlers

		private void Values_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			RebuildValuesLists();
		}

		#endregion

		/// <summary>
		/// Marker object placed between combo entries; it carries no data.
		/// </summary>
		public  class ComboDivider
		{
			public ComboDivider()
			{
			}
		}
	}

	/// <summary>
	/// Uses every default: no inline values, so all values go to the combo with dividers, and the
	/// templates are stripped.
	/// </summary>
	public class FormulaOptionViewModel : TemplatedAssumptionViewModel
	{
		public FormulaOptionViewModel()
		{
		}
	}

	public class FormulaSelectViewModel : TemplatedAssumptionViewModel
	{
		public FormulaSelectViewModel()
		{
		}
	}

	/// <summary>
	/// A limit of 0 with none inline puts every value of a non-empty list in the combo without
	/// dividers, keeps both templates whole and leaves descriptions untouched; an empty list is
	/// laid out inline.
	/// </summary>
	public class FormulaSolveViewModel : TemplatedAssumptionViewModel
	{
		public FormulaSolveViewModel()
		{
			//The rendering type of this assumption is entirely different to the others
			EnumerationLimit = 0;
			NumberToDisplayEnumerated = 0;
			StripTemplateText = false;
			AddComboValueDivider = false;
			AddTemplateToComboItems = false;
		}
	}

	/// <summary>
	/// Keeps the default layout but leaves value descriptions untemplated.
	/// </summary>
	public class FormulaVariableIncludeViewModel : TemplatedAssumptionViewModel
	{
		public FormulaVariableIncludeViewModel()
		{
			AddTemplateToComboItems = false;
		}
	}

	/// <summary>
	/// Same layout as the solve type: every value in an undivided combo, full templates, untouched
	/// descriptions.
	/// </summary>
	public class FormulaVariableInputSelectViewModel : TemplatedAssumptionViewModel
	{
		public FormulaVariableInputSelectViewModel()
		{
			//The rendering type of this assumption is entirely different to the others
			EnumerationLimit = 0;
			NumberToDisplayEnumerated = 0;
			StripTemplateText = false;
			AddComboValueDivider = false;
			AddTemplateToComboItems = false;
		}

		/// <summary>
		/// Removes the Input of every value in this group from the shared query builder, then
		/// raises the newly picked one.
		/// </summary>
		protected override void CheckAndRaiseAssumption(String av, bool performQuery = true, bool shouldClearOtherAssumptions = false)
		{
			//Remove all clutter before assumption is selected for the category
			WebCore.QueryBuilder.Instance.RemoveAssumptions(Values.Select(v => v.Input));

			base.CheckAndRaiseAssumption(av, performQuery, shouldClearOtherAssumptions);
		}
	}
}
