// Stand-in for UnityEngine's Event and EventType (the IMGUI event of the current frame).
namespace UnityEngine
{
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, KeyDown = 4, KeyUp = 5, Repaint = 7, Layout = 8, Used = 12 }

	public class Event
	{
		public static Event current { get; internal set; } = new Event();
		public EventType type { get; set; } = EventType.Repaint;
		public KeyCode keyCode { get; set; }
		public void Use() { type = EventType.Used; }
	}
}
