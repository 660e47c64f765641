/*
 * Extends the UI Slider with events raised when a drag begins and ends, each passing the slider's
 * value at that moment, so listeners can react to a finished drag rather than every change.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class SliderExpand : Slider, IBeginDragHandler, IEndDragHandler
    {
        public SliderEvent onBeginDrag { get; set; } = new SliderEvent();
        public SliderEvent onEndDrag { get; set; } = new SliderEvent();

        public void OnBeginDrag(PointerEventData eventData)
        {
            onBeginDrag?.Invoke(this.value);
        }

        public void OnEndDrag(PointerEventData eventData)
        {
            onEndDrag?.Invoke(this.value);
        }
    }
}
