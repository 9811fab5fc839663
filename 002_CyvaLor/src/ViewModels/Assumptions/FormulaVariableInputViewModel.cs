/*
 * Holds a text input assumption. InputValue carries a prefix up to its last underscore, and Input
 * exposes only the part after it. The formula variable subclass adds nothing.
 */
using System;
using CyvaLor.Core;

namespace CyvaLor.ViewModels.Assumptions
{
	public class InputAssumptionViewModel : AssumptionViewModelBase
	{
		protected String _description = "";
		protected String _defaultValue = "";
		protected String _inputValue = "";

		public String Description
		{
			get { return _description; }
			set { SetBackingFieldAndNotify(ref _description, value); }
		}

		public String DefaultValue
		{
			get { return _defaultValue; }
			set { SetBackingFieldAndNotify(ref _defaultValue, value); }
		}

		public String InputValue
		{
			get { return _inputValue; }
			set
			{
				SetBackingFieldAndNotify(ref _inputValue, value); 
				RaisePropertyChanged(() => Input);
			}
		}

		public String Input
		{
			get { return getInput(); }
			set { setInput(value); }
		}

		/// <summary>
		/// Example: with InputValue "x_3", setting "5" keeps "x_" and gives "x_5"; with no
		/// underscore LastIndexOf is -1, so the whole value is replaced.
		/// </summary>
		private void setInput(String value)
		{
			String temp = InputValue;
			temp = temp.Substring(0, temp.LastIndexOf('_') + 1);
			InputValue = temp + value;
			RaisePropertyChanged(() => Input);
		}

		/// <summary>
		/// Example: "a_b_c" yields "c", and a value with no underscore is returned whole.
		/// </summary>
		private String getInput()
		{
			String temp = InputValue;
			return temp.Substring(temp.LastIndexOf('_') + 1);
		}
	}

	public class FormulaVariableInputViewModel : InputAssumptionViewModel
	{
		public FormulaVariableInputViewModel()
		{
		}
	}
}
