/*
 * Gives a UI element press feedback: pressing shrinks it to 95% scale and runs a down callback,
 * while releasing or leaving restores full scale and runs an up callback. The callbacks are
 * supplied through Init.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public class ButtonHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler, IPointerEnterHandler
    {
        private Action mPointerDownCallback;
        private Action mPointerUpCallback;
        public void OnPointerDown(PointerEventData eventData)
        {
            transform.localScale = Vector3.one * 0.95f;
            if (mPointerDownCallback != null)
            {
                mPointerDownCallback.Invoke();
            }
        }
        public void OnPointerEnter(PointerEventData eventData)
        {
        }
        public void OnPointerExit(PointerEventData eventData)
        {
            // Leaving is treated as a release, so the up callback runs whenever the pointer exits,
            // pressed or not.
            OnPointerUp(eventData);
        }
        public void OnPointerUp(PointerEventData eventData)
        {
            transform.localScale = Vector3.one;
            if (mPointerUpCallback != null)
            {
                mPointerUpCallback.Invoke();
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init( Action downAction, Action upAction)
        {
            // Either action may be null, because both handlers skip a null callback.
            mPointerDownCallback = downAction;
            mPointerUpCallback = upAction;
        }
    }
}
