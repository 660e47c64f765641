/*
 * Gives every abstract panel hook an empty body, apart from OnDestroy, which logs, so subclasses
 * override only what they need.
 */
using UnityEngine;


namespace MyopiaControl.Scripts
{
	public abstract class BasePanelAdapter : BasePanel
	{
		public override void Init()
		{
		}
		public override void InitEvent()
		{
		}
		public override void OnDestroy()
		{
			Logger.Log("OnDestroy");
		}

		public override void OnHide()
		{
		}

		public override void OnShow()
		{
		}

		public override void OnBack()
		{
		}
	}
}
