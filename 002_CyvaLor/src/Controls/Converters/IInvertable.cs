namespace CyvaLor.Controls.Converters
{
    /// <summary>
    /// Converters whose result can be inverted.
    /// </summary>
    public interface IInvertable
    {
        bool Invert { get; set; }
    }
}
