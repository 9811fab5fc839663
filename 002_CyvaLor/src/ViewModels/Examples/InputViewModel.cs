/*
 * Represents a selectable input example. Its command is built on first access and cached, and it
 * raises InputSelected with the input's own Text. Nothing is raised when Text is null or empty or
 * when no handler is attached.
 */
using CyvaLor.Common;
using static CyvaLor.Core.Events.StringParameterEvent;

namespace CyvaLor.ViewModels.Examples
{
	public class InputViewModel : TextExampleViewModel
	{

		public event StringParameterEventHandler InputSelected;
		private void CheckAndRaiseInput(string str)
		{
			if (!string.IsNullOrEmpty(str) && null != InputSelected)
				InputSelected(this, new StringParameterEventArgs(str));
		}

		private RelayCommand _inputCommand;

		/// <summary>
		/// Gets the InputCommand.
		/// </summary>
		public RelayCommand InputCommand
		{
			get
			{
				if (_inputCommand == null)
				{
					_inputCommand = new RelayCommand(
						() =>
						{
							CheckAndRaiseInput(Text);
						});
				}

				return _inputCommand;
			}
		}
	}
}
