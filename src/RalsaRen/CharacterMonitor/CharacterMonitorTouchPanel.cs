/*
 * Turns left-button drags on this UI element into a yaw amount: the negated horizontal pointer
 * delta goes to OnDragYRotation, so dragging right gives a negative value.
 */
using UnityEngine;

using UnityEngine.EventSystems;

namespace RalsaRen.CharacterMonitor
{
    public class CharacterMonitorTouchPanel : MonoBehaviour, IDragHandler
    {
        public System.Action<float> OnDragYRotation;

        public void OnDrag(PointerEventData eventData)
        {
            if(OnDragYRotation != null && eventData.button == PointerEventData.InputButton.Left)
            {
                OnDragYRotation(-eventData.delta.x);
            }
        }
    }
}
