// Stand-ins for the game's modal screens outside these scripts (settings, options, save/load,
// dialog, log, extra): each is one plain screen that closes with CloseModal on Escape.
using System;
using System.Collections;
using UnityEngine;

namespace CoreSystem
{
	public class StandInScreen : ControlBase
	{
		public override IEnumerator OnOpen()
		{
			this.IsShow = true;
			CDebug.Logx(CDEnum.SCENE, this.name + " open");
			this.OnUnlockInput();
			yield break;
		}

		public override IEnumerator OnClose()
		{
			this.IsShow = false;
			CDebug.Logx(CDEnum.SCENE, this.name + " close");
			yield break;
		}

		public override void OnKeyUpdate()
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				this.OnlockInput();
				CoreModalControl.Instance.CloseModal();
			}
		}
	}

	public class SettingControl : StandInScreen { }

	/** Finishing it with Return closes every open modal. */
	public class SettingCanvas : StandInScreen
	{
		public override void OnKeyUpdate()
		{
			if(Input.GetKeyDown(KeyCode.Return))
			{
				this.OnlockInput();
				CoreModalControl.Instance.RestorModal();
			}
		}
	}

	public class OptionControl : StandInScreen
	{
		public static void OnShow(bool fromTitle = false)
		{
			CoreModalControl.Instance.ActiveModal("OptionControl");
		}
	}

	public class SaveLoadControl : StandInScreen
	{
		public enum ModeType { Save, Load }

		public ModeType mode;
	}

	/** A yes/no question: Y answers yes, N no. */
	public class DialogControl : StandInScreen
	{
		public enum Mode { YesNo }

		private Action<bool> _answer;

		public static void QueueDialog(string title, string message, Action<bool> answer, Mode mode)
		{
			GameObject dialog = GameObject.Find("DialogControl");
			dialog.GetComponent<DialogControl>()._answer = answer;
			CDebug.Logx(CDEnum.SCENE, "Dialog: " + message + " (Y/N)");
			CoreModalControl.Instance.ActiveModal(dialog);
		}

		/** Asks whether to quit; yes ends the player. */
		public static void QuitDialog()
		{
			QueueDialog(string.Empty, "Quit?", yes => { if(yes) { Application.Quit(); } }, Mode.YesNo);
		}

		public override void OnKeyUpdate()
		{
			if(Input.GetKeyDown(KeyCode.Y) || Input.GetKeyDown(KeyCode.N))
			{
				this.OnlockInput();
				CoreModalControl.Instance.CloseModal();
				this._answer(Input.GetKeyDown(KeyCode.Y));
			}
		}
	}

	/** Queue of information cut-ins. */
	public static class InformationCutinControl
	{
		private static readonly System.Collections.Generic.Queue<string> _queue = new System.Collections.Generic.Queue<string>();

		public static void ClearQueue()
		{
			_queue.Clear();
		}
	}
}

namespace CoreSystem.AdvSystem
{
	/** The ADV log screen. */
	public class CanvasLogControl3 : StandInScreen { }
}

namespace ExtraScene
{
	/** The extra (recollection) screen of the node bonus; it opens when its scene starts. */
	public class ExtraControl : CoreSystem.StandInScreen
	{
		/** The scene picked in the extra screen. */
		public static int scene = -1;

		public static void ResetScene()
		{
			scene = -1;
		}

		private void Start()
		{
			CoreSystem.CoreModalControl.Instance.ActiveModal(this.gameObject);
		}
	}
}
