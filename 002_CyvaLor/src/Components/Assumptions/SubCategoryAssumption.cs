namespace CyvaLor.Components.Assumptions
{
    /// <summary>
    /// A WordAssumption with a category subtype, used mostly for subcategories that weren't covered by other directly defined assumptions
    /// </summary>
    public class SubCategoryAssumption : WordAssumption { }
}
