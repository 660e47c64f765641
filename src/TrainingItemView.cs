/*
 * A single training-item row that TrainingTimeView creates directly, not through the panel
 * manager. The constructor clones a prefab cached in a static field under the given parent,
 * resolves its children, stores the item data and draws the row at once.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
	public class TrainingItemView : IDisposable
	{
		private const float MAX_SLIDER_WITH = 250;
		//控件变量
		public GameObject Parent { get; private set; }    //所属的父节点（ContentScrollView） [策划用Parent命名]
		public GameObject Root { get; private set; } //该panelView的根节点

		//加载控件必要变量
		private static GameObject copyGo;

		private RectTransform mFill;
		private Text mStateTx;
		private Text mTrainTypeTx;
		
		Model_cmd_peopletraininginfo_sucItem mData; //传参数据

		public TrainingItemView(GameObject parent, Model_cmd_peopletraininginfo_sucItem mData)
		{
			this.Parent = parent;

			// The prefab is loaded only the first time. Every later row clones the cached copy.
			if (copyGo == null)
			{
				copyGo = Resources.Load<GameObject>("UI/ControlUI/TrainItem");
			}

			Root = GameObject.Instantiate(copyGo);
			GameObjectTool.SetParentAndReset(Root, Parent);

			Init();

			InitEvent();

			// The data is stored after Init but before OnShow, because RefreshView reads it.
			this.mData = mData;

			OnShow();
		}

		public Model_cmd_peopletraininginfo_sucItem GetData(){
			return mData;
		}

		public void Init()
		{
			mFill = GameObjectTool.GetChildUIScript<RectTransform>(Root, "Fill");
			mStateTx = GameObjectTool.GetChildUIScript<Text>(Root, "Text");
			mTrainTypeTx = GameObjectTool.GetChildUIScript<Text>(Root, "type");
		}

		public void InitEvent()
		{

		}

		public void OnShow()
		{
			RefreshView();
		}

		private void RefreshView()
		{
			// Fill width is the played share of the total multiplied by MAX_SLIDER_WITH. For
			// example, 90 played of 300 gives 0.3, which becomes a width of 75. The height is
			// kept.
			var vfillAmount = mData.playtime / (float)mData.sumtime;
			mFill.sizeDelta = new Vector2(vfillAmount * MAX_SLIDER_WITH, mFill.sizeDelta.y);

			GameObjectTool.SetText(mTrainTypeTx, $"{TrainParamUnit.GetTrainNameByTrainType(mData.traintype)}({mData.sumtime / 60}分钟)");
			// Shows a not-started label when nothing has been played; otherwise it shows the
			// played amount divided by 60.
			GameObjectTool.SetText(mStateTx, mData.playtime == 0 ? "未开始" : $"已训练{mData.playtime / 60}");
		}

		public void OnHide()
		{

		}

		//OnBack is called when user presses the back button
		public void OnBack()
		{

		}


		public void OnDestroy()
		{

		}

		public void Dispose()
		{

		}
	}

}
