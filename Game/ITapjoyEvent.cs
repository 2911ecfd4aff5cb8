/**
 * An callback interface for sending Tapjoy events. We use this to notify our components when a send event succeeds or fails. 
 */
public interface ITapjoyEvent
{
    /// <summary>
    /// Called when sending succeeds; contentIsAvailable reports whether content came back.
    /// </summary>
    void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);
    void SendEventFailed(TapjoyEvent tapjoyEvent, string error);
}
