/*
 * Turns pointer events into hold and release UnityEvents, counting presses only after the pointer
 * has entered the button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace AgeGate
{
    public class HoldableButton : MonoBehaviour,IPointerDownHandler, IPointerUpHandler,IPointerEnterHandler,IPointerExitHandler
    {
        public SerializableEvent OnButtonHold;
        public SerializableEvent OnButtonReleased;

        private bool pointerEntered;

        public virtual void OnPointerDown(PointerEventData eventData) {
            if(pointerEntered)
            if (OnButtonHold != null) {
                OnButtonHold.Invoke ();
            }
        }

        public virtual void OnPointerUp(PointerEventData eventData) {
            if(pointerEntered)
            if (OnButtonReleased != null) {
                OnButtonReleased.Invoke ();
            }
        }

        public virtual void OnPointerEnter(PointerEventData eventData) {
            pointerEntered = true;
        }

        /// <summary>
        /// Leaving while inside raises release, so a held press ends when the pointer slides off;
        /// clearing pointerEntered afterwards stops the later pointer-up from raising it a second
        /// time.
        /// </summary>
        public virtual void OnPointerExit(PointerEventData eventData) {
            if(pointerEntered)
            if (OnButtonReleased != null) {
                OnButtonReleased.Invoke ();
            }
            pointerEntered = false;
        }
    }
}
