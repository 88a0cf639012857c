// Stand-in for Unity's UI event system (UnityEngine.EventSystems): the UIBehaviour base of UI
// components, the drag handler interfaces and the pointer data passed to them. There is no
// event system object here: the host's drag command calls the handlers directly with a
// PointerEventData it fills in (press position, position, delta in screen pixels).
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}

	public interface IEventSystemHandler
	{
	}

	public interface IBeginDragHandler : IEventSystemHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}

	public interface IDragHandler : IEventSystemHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public interface IEndDragHandler : IEventSystemHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}

	public class PointerEventData
	{
		public PointerEventData()
		{
		}

		// Where the pointer is now, in screen pixels.
		public Vector2 position { get; set; }

		// How far the pointer moved since the last event, in screen pixels.
		public Vector2 delta { get; set; }

		// Where the press that began this drag happened, in screen pixels.
		public Vector2 pressPosition { get; set; }
	}
}
