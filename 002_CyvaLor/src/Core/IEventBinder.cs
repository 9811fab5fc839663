namespace CyvaLor.Core
{
    /// <summary>
    /// Objects that attach their event handlers in BindEvents and detach them in UnbindEvents.
    /// </summary>
    public interface IEventBinder
    {
        void BindEvents();
        void UnbindEvents();
    }
}
