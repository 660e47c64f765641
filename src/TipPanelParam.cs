/*
 * Holds the text, size, alignment and callbacks for one tip popup, and recycles instances through
 * a shared pool. Callers take an instance with Get, fill it through one of the Init overloads, and
 * pass it with the tip-open command; TipPanelView returns it with Put when the popup hides. Each
 * shorter overload forwards to the eight-argument Init. Where a value is not given, it fills in
 * the 800 by 500 default size, alignment 3, and an empty cancel label with a null cancel callback.
 */
using System;
using UnityEngine;
using LitJson;
using UnityEngine.UI;
using DG.Tweening;

namespace MyopiaControl.Scripts
{
    public class TipPanelParam
    {
        private static readonly SQThreadSafePool<TipPanelParam> Pool = new SQThreadSafePool<TipPanelParam>(5, 5);
        public static TipPanelParam Get() { return Pool.Get(); }
        /// <summary>
        /// Null is ignored; otherwise the instance is reset by Dispose before going back into the
        /// pool, so a reused one starts with empty strings and no callbacks.
        /// </summary>
        public static void Put(TipPanelParam v) { if (v == null) { return; } Pool.Put(v.Dispose()); }

        public string Title { get; private set; }
        public string Content { get; private set; }
        public string SureBtnStr { get; private set; }
        public string CancleBtnStr { get; private set; }

        public Action OnSure { get; private set; }
        public Action OnCancle { get; private set; }

        public UnityEngine.Vector2 Size { get; private set; }

        /// <summary>
        /// Coded number read by TipPanelView: 1 to 9 each pick a text anchor, for example 3 gives
        /// MiddleCenter.
        /// </summary>
        public int alignment { get; private set; }

        private readonly Vector2 mSize = new Vector2(800, 500);
        public TipPanelParam()
        {
            
        }

        public TipPanelParam Init(string title, string content,string sureBtnStr,string cancleBtnStr, UnityEngine.Vector2 size, int textalignment, Action onSure = null, Action onCancle = null)
        {
            Title = title;
            Content = content;
            SureBtnStr = sureBtnStr;
            CancleBtnStr = cancleBtnStr;
            Size = size;
            alignment = textalignment;

            OnSure = onSure;
            OnCancle = onCancle;
            Logger.Log(string.Format("TipPanelParam title:{0},content:{1},sureBtnStr:{2},cancleBtnStr:{3},textalignment:{4}", title, content,sureBtnStr,cancleBtnStr,textalignment));
            return this;
        }

        public TipPanelParam Init(string title, string content, string sureBtnStr, string cancleBtnStr, Action onSure, Action onCancle)
        {
            return Init(title, content, sureBtnStr, cancleBtnStr, mSize,3, onSure, onCancle);
        }

        public TipPanelParam Init(string title, string content, string sureBtnStr, string cancleBtnStr, int textalignment,Action onSure, Action onCancle)
        {
            return Init(title, content, sureBtnStr, cancleBtnStr, mSize,textalignment, onSure, onCancle);

        }

        public TipPanelParam Init(string title, string content, string sureBtnStr, Vector2 size, Action onSure)
        {
            return Init(title, content, sureBtnStr, "", size,3, onSure, null);
        }

        public TipPanelParam Init(string title, string content, string sureBtnStr, Action onSure)
        {
            return Init(title, content, sureBtnStr, "", mSize, 3, onSure, null);
        }
       


        public TipPanelParam Init(string title, string content, string sureBtnStr)
        {
            return Init(title, content, sureBtnStr, "", mSize, 3, null, null);
        }

        public TipPanelParam Init(string title, string content, string sureBtnStr,int textalignment)
        {
            return Init(title, content, sureBtnStr, "", mSize, textalignment, null, null);
        }

        private TipPanelParam Dispose()
        {
            // The reset goes through the main Init, so it also writes a log line; alignment 0
            // matches no case in TipPanelView, which then keeps the text's previous anchor.
            return Init(string.Empty, string.Empty, string.Empty, string.Empty, mSize, 0,null, null);
        }
    }
}
