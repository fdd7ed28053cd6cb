using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using CoreSystem.UIComponent;

namespace CoreSystem
{
	/// <summary>
	/// A modal screen's controller. CoreModalControl opens it (OnLoadAsset, then OnOpen), routes
	/// the input to it while it is the top modal and not locked, and closes it (OnClose).
	/// </summary>
	public class ControlBase : CoreMonoBehaviour
	{
		[SetComponent("./CoreSystem/FrontView")]
		protected FrontView _FrontView;

		public bool IsShow;

		/** 入力ロック中 */
		public bool IsLockInput { get; private set; }

		public virtual IEnumerator OnLoadAsset() { yield break; }
		public virtual IEnumerator OnOpen() { yield break; }
		public virtual IEnumerator OnClose() { yield break; }
		public virtual void OnKeyUpdate() { }
		public virtual void OnRightClick() { }
		public virtual void OnClick() { }
		/** 内部処理を止める */
		public virtual void StopPrtocess() { }

		public void OnlockInput()
		{
			this.IsLockInput = true;
		}

		public void OnUnlockInput()
		{
			this.IsLockInput = false;
		}

		/** 開いて最初のロック解除 */
		public void OnUnlockInputFirst()
		{
			this.OnUnlockInput();
		}

		/** Clicks the button at the path under this object. */
		public void ExecuteEventClick(string path)
		{
			Transform button = this.transform.Find(path);
			if(button != null)
			{
				button.GetComponent<Button>().onClick.Invoke();
			}
		}
	}

	/** CoreModalControl opens such a control one frame later, after every Start of its scene. */
	public interface IModalStartDelay
	{
	}

	/** What a button click hands its handler. */
	public class ButtonEventData
	{
	}
}
