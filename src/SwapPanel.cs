/*
 * Lets the user drag one of the registered RectTransforms and drop it onto another to swap them. A
 * drag starts on the first registered item under the pointer. The item then follows the pointer
 * delta, and on release either both items swap or the dragged item tweens back to where it
 * started. isMove blocks all input while a tween runs, and the static isDrag stops a second drag
 * starting in any panel. Callers fill items through ClearItem and AddItem and can hook the begin,
 * end and swap callbacks.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using MyopiaControl.Scripts;
using UnityEngine;
using UnityEngine.EventSystems;

public class SwapPanel : MonoBehaviour
,IBeginDragHandler,IDragHandler,IEndDragHandler
{
    /// <summary>
    /// Static, so it is shared by every SwapPanel. It is cleared in OnEndDrag, or in OnDestroy if
    /// the object dies mid-drag.
    /// </summary>
    public static bool isDrag;
    private List<RectTransform> items;
    /// <summary>
    /// -1 means no item is held, and OnDrag ignores movement until a drag picks an index.
    /// </summary>
    private int currentIndex = -1;
    private Vector3 startPos=Vector3.zero;
    private GameObject mStartGo;
    private Vector3 endPos=Vector3.zero;
    private GameObject mEndGo;
    private bool isMove = false;
    private const float MOVE_TIME = 0.2f;
    /// <summary>
    /// Slot 0 holds the move-back tween and slots 1 and 2 hold the two swap tweens, which are kept
    /// so OnDestroy can kill them.
    /// </summary>
    Tweener[] tws=new Tweener[3];
    private Action<GameObject, GameObject> ChangeSucAct;
    private Action<GameObject> OnBeginDragAct;
    private Action OnEndDragAct;

    void Awake()
    {
        items=new List<RectTransform>();
        currentIndex = -1;
        mStartGo = null;
        startPos = Vector3.zero;
        mEndGo = null;
        endPos = Vector3.zero;
        isMove = false;
        tws = new Tweener[3];
        // Change invokes ChangeSucAct without a null check, so it defaults to the empty ChangeSuc.
        ChangeSucAct = ChangeSuc;
    }

    public void ClearItem()
    {
        items.Clear();
    }
    public void AddItem(RectTransform it)
    {
        items.Add(it);
    }

    public void SetChangeSucAct(Action<GameObject, GameObject> act)
    {
        ChangeSucAct = act;
    }
    public void SetOnBeginDragAct(Action<GameObject> act)
    {
        OnBeginDragAct = act;
    }
    public void SetOnEndDragAct(Action act)
    {
        OnEndDragAct = act;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if(items.Count==0 || isMove || isDrag)
            return;
        
        var list=new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData,list);
        if(list.Count==0)
            return;
        var goList = new List<GameObject>();
        for (int i = 0; i < list.Count; i++)
        {
            goList.Add(list[i].gameObject);
        }
        // Items are scanned in registration order, so if items 2 and 0 are both hit, item 0 is
        // chosen rather than the topmost hit.
        for (int i = 0; i < items.Count; i++)
        {
            if(goList.Contains(items[i].gameObject))
            {
                currentIndex=i;
                mStartGo = items[i].gameObject;
                startPos = items[i].position;
                isDrag = true;
                OnBeginDragAct?.Invoke(mStartGo);
                return;
            }
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if(items.Count==0 || isMove)
            return;
       
        if(currentIndex>=0)
        {
            Vector2 beforePos = eventData.delta;
            // The pointer delta is divided by the panel's x scale, so a 10-pixel drag on a panel
            // scaled to 2 moves the item by 5 units.
            Vector2 scalePos = beforePos / transform.localScale.x;
            if (items.Count > currentIndex)
            {
                items[currentIndex].anchoredPosition += scalePos;
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // A null mStartGo means OnBeginDrag never picked an item, so there is nothing to drop.
        if(items.Count==0 || isMove||mStartGo==null)
            return;
      
        // The first other item whose rectangle contains the release point, seen through the canvas
        // camera, becomes the target.
        for (int i = 0; i < items.Count; i++)
        {
            if(i==currentIndex)
                continue;
            //判断点是否在目标物体内
            if (RectTransformUtility.RectangleContainsScreenPoint(items[i], eventData.position,UICanvasManager.Instance.CameraCanvas))
            {
                mEndGo= items[i].gameObject;
                endPos= items[i].position;
                Change();
                break;
            }
        }
        // mEndGo is still null here only when no target was found, because it is reset after each
        // earlier swap.
        if (mEndGo == null)
        {
            MoveBack();
        }

        // These are reset at once, while isMove keeps new drags out until the running tween
        // completes.
        currentIndex = -1;
        isDrag = false;
    }

    private void ClearStartGo()
    {
        if (mStartGo == null)
            return;
        mStartGo.transform.localScale = Vector3.one;
        mStartGo = null;
    }

    private void MoveBack()
    {
        isMove = true;
        tws[0] = mStartGo.transform.DOMove(startPos, MOVE_TIME).SetEase(Ease.Linear)
            .OnComplete((() =>
            {
                ClearStartGo();
                isMove = false;
                OnEndDragAct?.Invoke();
            }));
        if (mEndGo != null)
        {
            mEndGo = null;
        }
    }

    private void Change()
    {
        isMove = true;
        // Swapping sibling indices exchanges the two items' order in the hierarchy, which also
        // sets their UI draw order.
        int srcIndex = mStartGo.transform.GetSiblingIndex();
        mStartGo.transform.SetSiblingIndex(mEndGo.transform.GetSiblingIndex());
        mEndGo.transform.SetSiblingIndex(srcIndex);
        
        tws[1] = mStartGo.transform.DOMove(endPos, MOVE_TIME).SetEase(Ease.Linear);
        // Both tweens are linear and last the same time, so only this one carries the completion
        // callback.
        tws[2] = mEndGo.transform.DOMove(startPos, MOVE_TIME).SetEase(Ease.Linear)
            .OnComplete((() =>
            {
                Debug.Log("替换位置================>"+ChangeSucAct);
                // The callbacks run before ClearStartGo so that they still receive both objects.
                ChangeSucAct.Invoke(mStartGo, mEndGo);
                OnEndDragAct?.Invoke();
                ClearStartGo();
                isMove = false;
                mEndGo = null;
            }));
    }

    void OnDestroy()
    {
        // A currentIndex of 0 or more means this panel owned the active drag, so the shared flag
        // is cleared to free other panels.
        if (currentIndex >= 0)
        {
            isDrag = false;
        }
        // Killing the stored tweens stops their completion callbacks from running after this
        // object is gone.
        for (int i = 0; i < tws.Length; i++)
        {
            if (tws[i] != null)
            {
                tws[i].Kill();
            }
        }
    }

    private void ChangeSuc(GameObject arg1, GameObject arg2)
    {
        
    }
}
