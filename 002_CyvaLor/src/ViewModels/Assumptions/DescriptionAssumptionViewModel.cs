/*
 * Description container whose children's selections carry the clear-other-assumptions flag set.
 */
namespace CyvaLor.ViewModels.Assumptions
{
	public class DescriptionAssumptionViewModel : AssumptionContainerViewModel
	{
		public DescriptionAssumptionViewModel()
		{
			ShouldClearOtherAssumptions = true;
		}
	}
}
