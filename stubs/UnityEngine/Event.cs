// Stand-in for the Unity engine: the IMGUI Event (OnGUI is never called, so it stays idle).
namespace UnityEngine
{
    public enum EventType
    {
        MouseDrag = 3,
        ScrollWheel = 6
    }

    public class Event
    {
        public static Event current { get; } = new Event();

        public EventType type;
        public Vector2 delta;
    }
}
