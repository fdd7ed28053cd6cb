// Stand-in for Unity UI (Graphic, Image, RawImage, CanvasGroup, Selectable, Button,
// GraphicRaycaster), the EventSystem's selection and UnityEvent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)this.transform; } }
		internal override string Describe() { return this.GetType().Name + (this.enabled ? "" : "(disabled)") + " color=" + this.color; }
	}

	public class Image : Graphic { }

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1f;
		internal override string Describe() { return "CanvasGroup alpha=" + this.alpha.ToString(System.Globalization.CultureInfo.InvariantCulture); }
	}

	public class GraphicRaycaster : Behaviour { }

	public struct Navigation
	{
		public Selectable selectOnUp, selectOnDown, selectOnLeft, selectOnRight;
	}

	public class Selectable : MonoBehaviour, ISelectHandler
	{
		public Navigation navigation;
		public void Select() { EventSystem.current.SetSelectedGameObject(this.gameObject); }
		public Selectable FindSelectableOnUp() { return this.FindSelectable(this.navigation.selectOnUp, 0, 1); }
		public Selectable FindSelectableOnDown() { return this.FindSelectable(this.navigation.selectOnDown, 0, -1); }
		public Selectable FindSelectableOnLeft() { return this.FindSelectable(this.navigation.selectOnLeft, -1, 0); }
		public Selectable FindSelectableOnRight() { return this.FindSelectable(this.navigation.selectOnRight, 1, 0); }

		/** The neighbour set in navigation, else (automatic navigation) the nearest other selectable that lies that way, or null. */
		Selectable FindSelectable(Selectable neighbour, float x, float y)
		{
			if(neighbour != null) return neighbour;
			Vector3 p = this.transform.localPosition;
			// Unity scores automatic navigation by the direction and distance of rects in world
			// space and heeds the navigation mode; this stub ignores the mode and picks the
			// nearest other selectable lying that way by local position.
			return Object.FindObjectsOfType<Selectable>()
				.Where(s => s != this && (s.transform.localPosition.x - p.x) * x + (s.transform.localPosition.y - p.y) * y > 0)
				.OrderBy(s => (s.transform.localPosition - p).magnitude).FirstOrDefault();
		}
		public virtual void OnSelect(BaseEventData eventData) { }
		internal override string Describe() { return EventSystem.current.currentSelectedGameObject == this.gameObject ? "(selected)" : null; }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }

	public interface ISelectHandler
	{
		void OnSelect(BaseEventData eventData);
	}

	public class EventSystem
	{
		public static EventSystem current { get; } = new EventSystem();
		public GameObject currentSelectedGameObject { get; private set; }

		/** Selects the object and sends OnSelect to its select handlers. */
		public void SetSelectedGameObject(GameObject selected)
		{
			// Unlike Unity, no OnDeselect goes to the previously selected object, and selecting
			// the object already selected sends OnSelect again.
			this.currentSelectedGameObject = selected;
			if(selected == null) return;
			foreach(var handler in selected.components.OfType<ISelectHandler>().ToArray()) handler.OnSelect(new BaseEventData());
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { this.listeners.Add(call); }
		public void Invoke() { foreach(var call in this.listeners.ToArray()) call(); }
	}
}
