/*
 * Turns player input into commands for the adventure scene. Button handlers, the per-frame Update
 * and the keyboard/mouse checks in OnKeyUpdate all call into advDataModel (OnNext, skip, auto,
 * scene jump), and each is gated by the lock flags and advMode kept in controlData. Start
 * initialises advDataControl, then advDataModel, then registers this object as the active modal.
 * OnOpen mounts the choice sounds, starts the model, waits until the model reports CutStandby, and
 * then plays the front view. Save, load, option and log windows are opened only after input has
 * been locked.
 */
using System.Collections;
using System.Collections.Generic;
using CoreSystem.Expander;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace CoreSystem.AdvSystem
{
	public class AdventureControl : ControlBase , IModalStartDelay
	{
		[SerializeField, SetComponent("UiControl")]
		private AdventureUiControl _uiControl;
		public AdventureUiControl UiControl { get { return this._uiControl; } }
		[SerializeField, SetComponent("CanvasLogControl3")]
		private CanvasLogControl3 _AdvCanvasLogHandler;
		public CanvasLogControl3 AdvCanvasLogHandler { get { return this._AdvCanvasLogHandler; } }
		[SerializeField, SetComponent("SelectHandler")]
		private CanvasSelectHandler _CanvasSelect;
		public CanvasSelectHandler CanvasSelect { get { return this._CanvasSelect; } }
		[SetComponent("AdvPlayer")]
		public AdventureDataModel advDataModel;
		[SetComponent("this")]
		public AdventureDataControl advDataControl;

		[SerializeField, SetComponent("./CoreSystem")]
		private SaveLoadMode _SaveLoadMode;


		[SetComponent("UiControl")]
		public GraphicRaycaster _GraphicRaycaster;
		[SerializeField, SetComponent("this")]
		private GraphicRaycaster _raycaster;
		[SerializeField]
		private string _helpImage = string.Empty;

		/// <summary>
		/// Read from the saved option set on every access, so changes made in the options screen
		/// apply at once.
		/// </summary>
		public AdvOptionDataSet options { get { return OptionSaveSet.Save.advOption; } }
		/// <summary>
		/// Yields null when no GameDataSaveSet instance exists, and the handlers below dereference
		/// it without a check, so that instance must exist before any input arrives.
		/// </summary>
		public AdvDataControlUser controlData { get { return GameDataSaveSet.Instance != null ? GameDataSaveSet.Instance.advDataControlUser : null; } }


		private void Awake()
		{
			CDebug.Logx(CDEnum.ADV, "AdventureControl.Awake");
		}
		private void Start()
		{
			// Data control is initialised before the model: its InitProcess clears the stages and
			// UI, and it reads the model's window alpha option.
			this.advDataControl.InitProcess();
			this.advDataModel.InitProcess();
			CoreModalControl.Instance.ActiveModal(this.gameObject);
		}

		private bool openSystem = false;
		[SerializeField]
		private RawImage _stimage = null;
		[SerializeField]
		private AdvImageObject _advImageObject;
		private int inputcnt = 0;

		private void Update()
		{
			// Runs only while the model waits at a cut and no choice list is shown.
			if(this.advDataModel.CutStandby)
			{
				if(_CanvasSelect.IsShow == false)
				{
					if(!this.advDataModel.IsJumpMode)
					{
						// Assigned every frame, so releasing both Ctrl keys clears the lock at
						// once.
						this.controlData.LockSkipControl = (Input.GetKey(KeyCode.RightControl) || Input.GetKey(KeyCode.LeftControl));
					}
					// Any key press or downward wheel movement stops skip and auto and turns off
					// the text counter.
					if(Input.anyKeyDown || Input.mouseScrollDelta.y < 0)
					{
						this.advDataModel.OnSkipStop();
						this.advDataModel.OnAutoModeStop();
						this.advDataModel.textCounterEnable = false;
					}
				}
			}
		}

		/** 内部処理を止める */
		public override void StopPrtocess()
		{
			this.advDataModel.StopAllCoroutines();
			this.advDataModel.StopAllCoroutines();
		}


		/** クリックイベント */
		public void OnClick(ButtonEventData e)
		{
			this.OnlockInput();
			// Input is locked first, and the model advances only when GetClickButton reports true;
			// the click wait is set just before OnNext.
			if(this._uiControl.GetClickButton())
			{
				this._uiControl.OnClickWait(true);
				this.advDataModel.OnNext();
			}
		}

		/** スキップボタンイベント */
		public void OnSkipMode(ButtonEventData e)
		{
			// Skip starts only from normal mode, when not locked and not jumping; LockSkipButton
			// carries the request into OnNext.
			if(this.controlData.advMode == AdvMode.normal && !this.controlData.LockSkip && !this.advDataModel.IsJumpMode)
			{
				this.controlData.LockSkipButton = true;
				this.advDataModel.OnNext();
			}
		}
		/** オートボタンイベント */
		public void OnAutoMode(ButtonEventData e)
		{
			if(this.controlData.advMode == AdvMode.normal)
			{
				// Auto sets LockAutoButton as the request and advances; it is ignored outside
				// normal mode.
				this.controlData.LockAutoButton = true;
				this.advDataModel.OnNext();
			}
		}
		/** シーンジャンプイベント */
		public void OnSceneJump(ButtonEventData e)
		{
			if(!this.controlData.LockJump)
			{
				// A jump is offered only when sceneSkipS or sceneSkipH is above zero, e.g. 0 and 2
				// passes; 0 and 0 falls to OnSceneJumpStop.
				if(this.controlData.advMode == AdvMode.normal && !this.advDataModel.IsJumpMode && (this.options.sceneSkipS > 0 || this.options.sceneSkipH > 0))
				{
					if(OptionSaveSet.Save.defaultOption.skipDialog)
					{
						// With skipDialog on, the same three steps as the else branch run only
						// after the player answers Yes.
						DialogControl.QueueDialog(string.Empty, TextResource.Get("system_adv", "dialog_scenejump"), (b) => { if(b) { this.controlData.LockSkipControl = false; this.controlData.LockJumpButton = true; this.advDataModel.OnNext(); } }, DialogControl.Mode.YesNo);
					}
					else
					{
						this.controlData.LockSkipControl = false;
						this.controlData.LockJumpButton = true;
						this.advDataModel.OnNext();
					}
				}
				else
				{
					this.advDataModel.OnSceneJumpStop();
				}
			}
		}
		/** シーンジャンプキャンセル */
		public void OnSceneJumpCancel(ButtonEventData e)
		{
			if(!this.controlData.LockJump)
			{
				this.advDataModel.OnSceneJumpStop();
			}
		}


		/** オープン */
		public override IEnumerator OnOpen()
		{
			CDebug.Logx(CDEnum.ADV, "AdventureControl.OnOpen");
			if(this._stimage != null) { this._stimage.color = Color.blue; }
			// The first open does the full start; when already shown, it only stops a jump if both
			// skip options are 0 and then unlocks input.
			if(!this.IsShow)
			{
				this.IsShow = true;
				// 音素材の読み込み
				for(int i = 0; i < this._advImageObject.selectSound.Length; i++)
				{
					yield return AssetLoad.AssetBundleMount(this._advImageObject.selectSound[i]);
				}
				// リストアしていた場合
				if(this.controlData.isLoaded)
				{
					// A restored game has its locks released before the model starts.
					this.controlData.SetLockRelease();
				}
				// ＡＶＧスレッド起動
				this.advDataModel.OnStartAvg();
				// Waits until the model reaches its first cut, so the front view opens over a
				// ready scene.
				yield return new WaitWhile(() => !this.advDataModel.CutStandby);
				// A restored game fades in over 0.5 seconds; a new game opens at once and then
				// yields one frame.
				if(this.controlData.isLoaded)
				{
					yield return this._FrontView.OpenMotion(0.5f);
				}
				else
				{
					this._FrontView.OpenFirst();
					yield return null;
				}
				CDebug.Logx(CDEnum.ADV, "AdventureControl.OnOpen.End");
				// Cleared so that a later open is not treated as a restore.
				this.controlData.isLoaded = false;
			}
			else
			{
				if(this.options.sceneSkipS == 0 && this.options.sceneSkipH == 0)
				{
					this.advDataModel.OnSceneJumpStop();
				}
				this.OnUnlockInput();
			}
			if(_stimage != null) { this._stimage.color = Color.green; }
			yield break;
		}

		/** クローズ */
		public override IEnumerator OnClose()
		{
			if(this._stimage != null) { this._stimage.color = Color.magenta; }
			this.IsShow = false;
			// Closing locks input; the re-open path of OnOpen unlocks it.
			this.OnlockInput();
			yield break;
		}


		public override void OnKeyUpdate()
		{
			// Shortcuts work only while the model waits for a click and is not jumping, skipping
			// or mid-jump.
			if(!this.advDataModel.IsJumpMode && !this.advDataModel.IsSkipMode && !this.advDataModel.IsJumpingMode && (this.controlData.stageStatus == AdvStageStatus.clickWaits))
			{
				// Keys are tested in this fixed order, and at most one action runs per call
				// because each match returns.
				if(Input.GetKeyDown(KeyCode.RightControl) || Input.GetKeyDown(KeyCode.LeftControl))
				{
					advDataModel.OnNext();
					return;
				}
				if(Input.GetKeyDown(KeyCode.Mouse2))
				{
					// Shortcuts press the on-screen button found at this path, so that button's
					// own gates still apply.
					ExecuteEventClick("CanvasUIHandler/ControlButton/SkipButton");
					return;
				}
				if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
				{
					ExecuteEventClick("CanvasUIHandler/SystemButton/PageButton");
					return;
				}
				if(Input.GetKeyDown(KeyCode.Mouse0) && Input.GetKeyDown(KeyCode.Mouse1) || Input.GetKeyDown(KeyCode.LeftAlt) || Input.GetKeyDown(KeyCode.RightAlt))
				{
					ExecuteEventClick("CanvasUIHandler/ControlButton/AutoButton");
					return;
				}
				// Wheel up opens the log, while wheel down further below advances the text.
				if(Input.GetKeyDown(KeyCode.F4) || Input.mouseScrollDelta.y > 0)
				{
					ExecuteEventClick("CanvasUIHandler/SystemButton/LogButton");
					return;
				}
				if(Input.GetKeyDown(KeyCode.Tab))
				{
					ExecuteEventClick("CanvasUIHandler/ControlButton/JumpButton");
					return;
				}
				if(Input.GetKeyDown(KeyCode.Space))
				{
					// Space toggles the message window, as a right click does.
					this._uiControl.windowShowHide();
					return;
				}
				if(Input.mouseScrollDelta.y < 0)
				{
					this.advDataModel.OnNext();
					return;
				}
				if(Input.GetKeyDown(KeyCode.F1))
				{
					ExecuteEventClick("uiInfo_bt_que");
					return;
				}
			}
		}


		public override void OnRightClick()
		{
			_uiControl.windowShowHide();
		}

		public override void OnClick()
		{
		}


		public void OnSaveShow(ButtonEventData ev)
		{
			// Save and load are refused while the log is shown or LockSaveLoad is set.
			if(this._AdvCanvasLogHandler.IsShow == false && this.controlData.LockSaveLoad == false)
			{
				this.OnlockInput();
				SaveLoadMode.OnShow(SaveLoadControl.ModeType.Save);
			}
		}
		public void OnLoadShow(ButtonEventData ev)
		{
			if(this._AdvCanvasLogHandler.IsShow == false && this.controlData.LockSaveLoad == false)
			{
				this.OnlockInput();
				SaveLoadMode.OnShow(SaveLoadControl.ModeType.Load);
			}
		}
		public void OnQuickSave(ButtonEventData ev)
		{
			if(this._AdvCanvasLogHandler.IsShow == false && this.controlData.LockSaveLoad == false)
			{
				this.OnlockInput();
				this._SaveLoadMode.QuickSaveCall(true);
			}
		}
		public void OnQuickLoad(ButtonEventData ev)
		{
			// Quick load also requires IsQuickLoadCall to be true.
			if(this._AdvCanvasLogHandler.IsShow == false && this.controlData.LockSaveLoad == false && this._SaveLoadMode.IsQuickLoadCall)
			{
				this.OnlockInput();
				this._SaveLoadMode.QuickLoadCall();
			}
		}

		public void OnOptionShow(ButtonEventData ev)
		{
			if(this._AdvCanvasLogHandler.IsShow == false)
			{
				this.OnlockInput();
				OptionControl.OnShow();
			}
		}


		public void OnLogShow(ButtonEventData ev)
		{
			if(this._AdvCanvasLogHandler.IsShow == false)
			{
				this.OnlockInput();
				GameObject logObject = this._AdvCanvasLogHandler.gameObject;
				if(logObject != null)
				{
					// While a choice list is on screen, the log is opened with the first choice
					// passed to ActiveModal; otherwise the page button is passed.
					if(controlData.stageStatus == AdvStageStatus.execViewSelector)
					{
						CoreModalControl.Instance.ActiveModal(logObject, this._CanvasSelect.firstSelected);
					}
					else
					{
						CoreModalControl.Instance.ActiveModal(logObject, this._uiControl.PageButton);
					}
				}
			}
		}

		public void OnLogShowSelect(ButtonEventData ev)
		{
			if(this._AdvCanvasLogHandler.IsShow == false)
			{
				this.OnlockInput();
				CoreModalControl.Instance.ActiveModal(this._AdvCanvasLogHandler.gameObject);
			}
		}

		public void OnHelpManuScene(ButtonEventData ev)
		{
		}
	}
}
