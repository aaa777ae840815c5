// Stand-in for the Unity engine's UI event system: the pointer handler interfaces and their event data, no dispatch.
namespace UnityEngine.EventSystems {
	public class EventSystem : MonoBehaviour { }

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }

	public class PointerEventData {
		public PointerEventData(EventSystem eventSystem) { }
	}
}
