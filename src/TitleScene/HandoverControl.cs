/*
 * Modal control for a hand-over step in the title scene that uses the same title view. It
 * registers itself with the modal system on Start. On its first open it starts the view's
 * hand-over motion and activates SettingCanvas without waiting for that motion. Closing locks
 * input, waits for the view's start motion, then has RootManager advance with GoNode.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CoreSystem;
using CoreSystem.Expander;
using CoreSystem.AssetLoader;

namespace TitleScene
{
	public class HandoverControl :  ControlBase
	{
        [SerializeField, SetComponent("this")]
		TitleFView _ViewBase;

		void Awake()
		{
		}

		void Start()
		{
			CoreModalControl.Instance.ActiveModal(gameObject);
		}

		void Update()
		{
		}


        public override IEnumerator OnOpen()
        {
            // IsShow keeps a repeated open from replaying the motion or reactivating
            // SettingCanvas.
            if (IsShow == false)
            {
                IsShow = true;

                StartCoroutine(_ViewBase.ShowHandoverMotion());

                CoreModalControl.Instance.ActiveModal("SettingCanvas");
            }
            yield break;
        }


        public override IEnumerator OnClose()
        {
            IsShow = false;

            OnlockInput();
            
            yield return _ViewBase.StartMotion();

            CoreSystem.RootManager.RootManager.GoNode();

            yield break;
        }


		public override void OnKeyUpdate()
		{
		}


		public override void OnRightClick()
		{
		}


		public override void OnClick()
		{
		}
	}
}
