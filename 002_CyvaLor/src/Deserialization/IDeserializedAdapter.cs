namespace CyvaLor.Deserialization
{
    /// <summary>
    /// Post-processes an object freshly deserialized from XML.
    /// </summary>
    public interface IDeserializedAdapter<T>
    {
        T Process(T value);
    }
}
