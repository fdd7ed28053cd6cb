using CoreSystem.AdvSystem;

namespace CoreSystem
{
	/** ゲーム全体のデータ */
	public class GameDatas
	{
		public static GameDatas Instance { get; } = new GameDatas();

		public static int debugLevel = 0;

		/** 0: ミッションフルオープン 1: デバグ表示 */
		public static bool[] debugSwitch = new bool[2];

		public string gameVersion = "1.0.0";

		public string AppendVersion = string.Empty;

		public static void SetDebugSwitchReverse(int i)
		{
			debugSwitch[i] = !debugSwitch[i];
		}

		/** Makes sure the save data is there before a play starts. */
		public void ProcessInit()
		{
			if(GameDataSaveSet.Instance == null)
			{
				GameDataSaveSet.Instance = new GameDataSaveSet();
			}
		}
	}

	/** プレイのセーブデータ */
	public class GameDataSaveSet
	{
		/** null until the save data is made. */
		public static GameDataSaveSet Instance;

		public AdvDataControlUser advDataControlUser = new AdvDataControlUser();

		public UserGameData userGameData = new UserGameData();

		/** Clears the flags of the play: the ADV mode and its locks. */
		public void ClearFlag()
		{
			this.advDataControlUser.advMode = AdvMode.normal;
			this.advDataControlUser.SetLockRelease();
		}
	}

	public class UserGameData
	{
		public int difficulty;
		public int difficulty2;
	}

	/** オプションのセーブデータ */
	public class OptionSaveSet
	{
		public static OptionSaveSet Save = new OptionSaveSet();

		public AdvOptionDataSet advOption = new AdvOptionDataSet();

		public DefaultOptionDataSet defaultOption = new DefaultOptionDataSet();
	}

	public class AdvOptionDataSet
	{
		/** シーンスキップ（0: しない） */
		public int sceneSkipS = 1;
		public int sceneSkipH = 1;
		public float windowAlpha = 0.8f;
	}

	public class DefaultOptionDataSet
	{
		/** スキップの前に確認する */
		public bool skipDialog = true;
	}

	/** システムのセーブデータ */
	public class SystemDataSet
	{
		public static SystemDataSet Save = new SystemDataSet();

		public AdvDataControlSystem advDataControl = new AdvDataControlSystem();
	}
}
