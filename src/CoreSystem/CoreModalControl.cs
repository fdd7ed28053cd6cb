using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CoreSystem
{
	/// <summary>
	/// The stack of open modal screens, on the root object CoreSystem. Each frame, after the
	/// Updates of the screens, the top modal gets OnKeyUpdate, a right click and a left click,
	/// unless its input is locked.
	/// </summary>
	public class CoreModalControl : CoreMonoBehaviour
	{
		public static CoreModalControl Instance;

		private class Modal
		{
			public ControlBase control;
			/** 閉じた後に選択する物 */
			public GameObject selected;
		}

		private readonly List<Modal> _modals = new List<Modal>();

		private void Awake()
		{
			Instance = this;
		}

		private void LateUpdate()
		{
			this._modals.RemoveAll(m => !m.control);
			if(this._modals.Count == 0)
			{
				return;
			}
			ControlBase top = this._modals[this._modals.Count - 1].control;
			if(top.IsLockInput)
			{
				return;
			}
			top.OnKeyUpdate();
			if(Input.GetMouseButtonDown(1))
			{
				top.OnRightClick();
			}
			if(Input.GetMouseButtonDown(0))
			{
				top.OnClick();
			}
		}

		/** Opens the modal on top, locked until it unlocks itself; selected gets the focus back when it closes. */
		public void ActiveModal(GameObject modal, GameObject selected = null)
		{
			ControlBase control = modal.GetComponent<ControlBase>();
			this._modals.Add(new Modal { control = control, selected = selected });
			modal.SetActive(true);
			control.OnlockInput();
			this.StartCoroutine(this.Open(control));
		}

		public void ActiveModal(string name)
		{
			this.ActiveModal(GameObject.Find(name));
		}

		private IEnumerator Open(ControlBase control)
		{
			if(control is IModalStartDelay)
			{
				yield return null;
			}
			yield return control.OnLoadAsset();
			yield return control.OnOpen();
		}

		/** Closes the top modal and opens the one below again. */
		public void CloseModal()
		{
			this.StartCoroutine(this.Close(1));
		}

		/** Closes every open modal, top first. */
		public void RestorModal()
		{
			this.StartCoroutine(this.Close(this._modals.Count));
		}

		public void RestorModalGoNode(string node)
		{
			this.StartCoroutine(this.CloseGoNode(node));
		}

		private IEnumerator CloseGoNode(string node)
		{
			yield return this.Close(this._modals.Count);
			RootManager.RootManager.GoNode(node);
		}

		private IEnumerator Close(int count)
		{
			for(int i = 0; i < count && this._modals.Count > 0; i++)
			{
				Modal modal = this._modals[this._modals.Count - 1];
				this._modals.Remove(modal);
				modal.control.StopPrtocess();
				yield return modal.control.OnClose();
				if(modal.selected != null)
				{
					EventSystem.current.SetSelectedGameObject(modal.selected);
				}
			}
			if(this._modals.Count > 0)
			{
				yield return this._modals[this._modals.Count - 1].control.OnOpen();
			}
		}
	}
}
