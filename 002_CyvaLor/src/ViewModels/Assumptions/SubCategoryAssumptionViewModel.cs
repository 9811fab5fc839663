/*
 * Container whose children's selections leave other assumptions in place.
 */
namespace CyvaLor.ViewModels.Assumptions
{
	public class SubCategoryAssumptionViewModel : AssumptionContainerViewModel 
	{
		public SubCategoryAssumptionViewModel()
		{
			ShouldClearOtherAssumptions = false;
		}
	}
}
