/*
 * Gives TextUrlExtra its own type for source entries and adds no members.
 */
namespace CyvaLor.Components.Extras
{
    public class Source : TextUrlExtra { }
}
