namespace AnonymousEvent
{
    /// <summary>
    /// The game's bus for anonymous events (AnonymousEventHandler with the args of UserEvent.cs).
    /// CGame owns one; no event is raised through it in this commit.
    /// </summary>
    public class AnonymousEventManager
    {
    }
}
