// Stand-ins for the ADV parts outside these scripts: the scenario player (AdventureDataModel),
// the message window (AdventureUiControl), the choices (CanvasSelectHandler), the stage handlers
// and the ADV's image asset set.
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

namespace CoreSystem.AdvSystem
{
	/// <summary>
	/// Plays the pages the scene gives it. A page starting with '*' opens a scene of the scenario
	/// (the scene jump goes on to the next one); a page starting with '?' is a choice, its options
	/// split by '|'. At the end the game goes on to the next node.
	/// </summary>
	public class AdventureDataModel : CoreMonoBehaviour
	{
		public string[] pages;
		public int page;
		public bool CutStandby;
		public bool textCounterEnable;

		[SetComponent("./Adv")]
		private AdventureControl _control;

		[SetComponent("./CoreSystem")]
		private SaveLoadMode _saveLoad;

		private bool _next;

		public AdvOptionDataSet options { get { return OptionSaveSet.Save.advOption; } }
		private AdvDataControlUser data { get { return GameDataSaveSet.Instance.advDataControlUser; } }
		public bool IsSkipMode { get { return this.data.advMode == AdvMode.skip; } }
		public bool IsJumpMode { get { return this.data.advMode == AdvMode.jump; } }
		/** Passing the pages of a scene jump. */
		public bool IsJumpingMode { get { return this.IsJumpMode && !this.CutStandby; } }

		public void InitProcess()
		{
			this.page = 0;
			this.CutStandby = false;
		}

		public void OnStartAvg()
		{
			if(this.data.isLoaded)
			{
				this.page = this._saveLoad.quickSavePage;
			}
			this.StartCoroutine(this.Play());
		}

		/** Takes up the mode requested by the buttons, and goes on from a click wait. */
		public void OnNext()
		{
			if(this.data.LockSkipButton) { this.data.advMode = AdvMode.skip; }
			else if(this.data.LockAutoButton) { this.data.advMode = AdvMode.auto; }
			else if(this.data.LockJumpButton) { this.data.advMode = AdvMode.jump; }
			this.data.LockSkipButton = this.data.LockAutoButton = this.data.LockJumpButton = false;
			this._next = true;
		}

		public void OnSkipStop() { this.StopMode(AdvMode.skip); }
		public void OnAutoModeStop() { this.StopMode(AdvMode.auto); }
		public void OnSceneJumpStop() { this.StopMode(AdvMode.jump); }

		private void StopMode(AdvMode mode)
		{
			if(this.data.advMode == mode)
			{
				this.data.advMode = AdvMode.normal;
			}
		}

		private IEnumerator Play()
		{
			for(; this.page < this.pages.Length; this.page++)
			{
				string text = this.pages[this.page];
				if(this.IsJumpMode && text[0] != '*')
				{
					this.CutStandby = false;
					yield return new WaitForSecondsRealtime(0.1f);
					continue;
				}
				this.OnSceneJumpStop();
				SystemDataSet.Save.advDataControl.readLog.Add(text);
				this.CutStandby = true;
				if(text[0] == '?')
				{
					this.OnSkipStop();
					this.OnAutoModeStop();
					this.data.stageStatus = AdvStageStatus.execViewSelector;
					this._control.CanvasSelect.Show(text.Substring(1).Split('|'));
					this._control.OnUnlockInput();
					yield return new WaitWhile(() => this._control.CanvasSelect.IsShow);
					continue;
				}
				this._control.UiControl.SetText(text.TrimStart('*'));
				this.data.stageStatus = AdvStageStatus.clickWaits;
				this._control.UiControl.OnClickWait(false);
				this._control.OnUnlockInput();
				this._next = false;
				float shown = Time.time;
				while(!this._next && !this.IsSkipMode && !this.IsJumpMode && !(this.data.advMode == AdvMode.auto && Time.time - shown >= 2f))
				{
					yield return null;
				}
				if(this.IsSkipMode)
				{
					yield return null;
				}
			}
			RootManager.RootManager.GoNode();
			CoreModalControl.Instance.RestorModal();
		}
	}

	/** The message window, its page-wait mark and the page button. */
	public class AdventureUiControl : CoreMonoBehaviour
	{
		[SetComponent("Window")]
		private Image _window;

		[SetComponent("Window/Text")]
		private TextMeshProUGUI _text;

		[SetComponent("Window/PageWait")]
		private GameObject _pageWait;

		[SetComponent("./Adv/CanvasUIHandler/SystemButton/PageButton")]
		public GameObject PageButton;

		public void SetClear() { this._text.text = string.Empty; }
		public void NoneWaits() { this._pageWait.SetActive(false); }
		/** Whether the page waits for its click. */
		public bool GetClickButton() { return this._pageWait.activeSelf; }
		public void OnClickWait(bool clicked) { this._pageWait.SetActive(!clicked); }
		public void windowHide() { this._window.gameObject.SetActive(false); }
		public void windowShowHide() { this._window.gameObject.SetActive(!this._window.gameObject.activeSelf); }
		public void SetWindowAlpha(float alpha) { this._window.color = ColorDef.Alpha(this._window.color, alpha); }

		public void SetText(string text)
		{
			this._text.text = text;
			this._window.gameObject.SetActive(true);
		}
	}

	/** The choices: one button a choice, Select0 first. */
	public class CanvasSelectHandler : CoreMonoBehaviour
	{
		public bool IsShow;

		[SetComponent("Select0")]
		public GameObject firstSelected;

		public void SelectReset()
		{
			this.IsShow = false;
			for(int i = 0; i < this.transform.childCount; i++)
			{
				this.transform.GetChild(i).gameObject.SetActive(false);
			}
		}

		public void Show(string[] choices)
		{
			for(int i = 0; i < choices.Length; i++)
			{
				GameObject choice = this.transform.GetChild(i).gameObject;
				choice.SetActive(true);
				choice.GetComponent<TextMeshProUGUI>().text = choices[i];
			}
			this.IsShow = true;
			EventSystem.current.SetSelectedGameObject(this.firstSelected);
		}

		public void OnChoice(int index)
		{
			CDebug.Logx(CDEnum.ADV, "choice " + index);
			this.SelectReset();
		}
	}

	/** A stage of the ADV: SetClear hides what it shows. */
	public class StageHandler : CoreMonoBehaviour
	{
		public void SetClear()
		{
			for(int i = 0; i < this.transform.childCount; i++)
			{
				this.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	public class BackStageHandler : StageHandler { }

	public class CharsStageHandler : StageHandler { }

	public class MainCameraHandler : StageHandler
	{
		[SetComponent("this")]
		public Camera targetCamera;
	}

	/** The ADV's asset set: the bundles of its select sounds. */
	public class AdvImageObject : ScriptableObject
	{
		public string[] selectSound;
	}
}
