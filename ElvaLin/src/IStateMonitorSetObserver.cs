namespace ElvaLin
{
    /// <summary>
    /// Interface to implement in a class to observe IState change events.
    /// </summary>
    public interface IStateMonitorSetObserver
    {
        /// <summary>
        /// Implement this method in your object to get state change notification.
        /// Make sure your implementation is thread safe as you must assume
        /// it is called from a thread different to the main thread of your app.
        /// </summary>
        /// <param name="stateMonitorSet">The StateMonitorSet for which state has changed.</param>
        /// <param name="state">The state object which has changed.</param>
        void OnStateChanged(StateMonitorSet stateMonitorSet, IState state);
    }
}
