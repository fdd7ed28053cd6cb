using System.Collections.Generic;

namespace CoreSystem.AdvSystem
{
	public enum AdvMode
	{
		normal,
		skip,
		auto,
		jump,
	}

	public enum AdvStageStatus
	{
		start,
		clickWaits,
		execViewSelector,
	}

	/// <summary>
	/// The ADV's state in the play's save data. The Lock*Button flags are requests that the ADV
	/// model takes up on its next OnNext().
	/// </summary>
	public class AdvDataControlUser
	{
		public AdvMode advMode = AdvMode.normal;
		public AdvStageStatus stageStatus = AdvStageStatus.start;
		public bool RecollectionMode;
		/** ロードから再開した */
		public bool isLoaded;
		public bool LockSkipControl;
		public bool LockSkipButton;
		public bool LockAutoButton;
		public bool LockJumpButton;
		public bool LockSkip;
		public bool LockJump;
		public bool LockSaveLoad;

		/** ロック解除 */
		public void SetLockRelease()
		{
			this.LockSkipControl = false;
			this.LockSkipButton = false;
			this.LockAutoButton = false;
			this.LockJumpButton = false;
			this.LockSkip = false;
			this.LockJump = false;
			this.LockSaveLoad = false;
		}
	}

	/** 既読ログ: the ADV pages shown. */
	public class AdvDataControlSystem
	{
		public HashSet<string> readLog = new HashSet<string>();

		public void ClearReadLog()
		{
			this.readLog.Clear();
		}
	}
}
