namespace CyvaLor.Core.Events
{
    /// <summary>
    /// Holds the handler delegate for a state update; it holds no state.
    /// </summary>
    public class UpdateStateEvent
    {
        public delegate void StateUpdatedEventHandler(object sender);
    }
}
