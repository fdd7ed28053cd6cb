/*
 * Drives the Adv scene through Host and Player, then checks what is shown and what the save data
 * holds. Buttons are clicked by path, keys are pressed for one frame, the wheel is scrolled and
 * play time is run; the tests then assert the page number, advMode, the lock flags and which
 * screens are open. Every test starts with Host.Play, directly or through Open, which replaces the
 * save data, options and system data. Some state still lives in statics the tests write, such as
 * AdventureDataControl.staticBackGround, the EventSystem.current selection and held Input keys.
 */
using CoreSystem;
using CoreSystem.AdvSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class AdvTests
{
	/// <summary>
	/// Path prefixes joined with a button name: S for the system buttons and C for the mode control
	/// buttons.
	/// </summary>
	const string S = "Adv/CanvasUIHandler/SystemButton/";
	const string C = "Adv/CanvasUIHandler/ControlButton/";
	const string SaveLoad = "CoreSystem/SaveLoadControl";
	const string Log = "Adv/CanvasLogControl3";

	/** The Adv scene played alone, open on its first page. */
	static AdventureControl Open()
	{
		// One second of play takes the scene past its opening, so callers start on the first page,
		// which Page() reads as 0.
		Host.Play("Adv");
		Host.Run(1);
		return Host.Get<AdventureControl>("Adv");
	}

	static AdvDataControlUser Data() { return GameDataSaveSet.Instance.advDataControlUser; }
	static int Page() { return Host.Get<AdventureDataModel>("Adv/AdvPlayer").page; }
	static float Front() { return Host.Get<Image>("CoreSystem/FrontView").color.a; }
	static bool Window() { return GameObject.Find("Adv/UiControl/Window") != null; }

	static void Wheel(float y)
	{
		// Sets the scroll delta and runs one frame. A negative y turns the page forward (5 to 6 in
		// the page test) or stops skip; a positive y opens the log.
		Input.mouseScrollDelta = new Vector2(0, y);
		Player.Frame();
	}

	/** The screen is open over the locked ADV; Escape closes it and gives the ADV its input back. */
	static void Closes(ControlBase adv, string screen)
	{
		// Both must hold on entry and both must flip after the one Escape frame, so callers use
		// this right after opening each screen.
		Assert.True(Host.Get<ControlBase>(screen).IsShow);
		Assert.True(adv.IsLockInput);
		Host.Key(KeyCode.Escape);
		Assert.False(Host.Get<ControlBase>(screen).IsShow);
		Assert.False(adv.IsLockInput);
	}

	[Fact]
	public void OpenClearsTheStageShowsAHandedOverBackgroundAndOpensAtOnce()
	{
		// The texture is handed over through the static field before the scene plays. Playing
		// consumes it, setting the field back to null, and shows it on the stage RawImage over a
		// clear camera background.
		var texture = new Texture2D(1, 1);
		AdventureDataControl.staticBackGround = texture;
		AssetLoad.LoadToUnMount<AudioClip>("se_select");
		Host.Play("Adv");
		var image = Host.Get<RawImage>("Adv/Stage/RawImage");
		var camera = Host.Get<Camera>("Adv/MainCameraHandler");
		Assert.True(image.enabled);
		Assert.Equal(Color.white, image.color);
		Assert.Same(texture, image.texture);
		Assert.Null(AdventureDataControl.staticBackGround);
		Assert.Equal(Color.clear, camera.backgroundColor);
		// GameObject.Find misses the Window while transform.Find reaches it, so the Window exists
		// but stays inactive until 0.1 s of play, by which time the front fade is at 0 and input
		// is open.
		Assert.False(Window());
		Assert.Equal(0.8f, GameObject.Find("Adv/UiControl").transform.Find("Window").GetComponent<Image>().color.a);
		Assert.Null(GameObject.Find("Adv/SelectHandler/Select0"));
		Host.Run(0.1f);
		Assert.Equal(0f, Front());
		Assert.True(Window());
		Assert.False(Host.Get<AdventureControl>("Adv").IsLockInput);
		Assert.NotNull(AssetLoad.LoadToUnMount<AudioClip>("se_select"));
		var data = Host.Get<AdventureDataControl>("Adv");
		// With no handed-over texture, InitProcess disables the RawImage, clears its texture and
		// blackens the camera; setting the static again before the next call enables the image
		// once more.
		data.InitProcess();
		Assert.False(image.enabled);
		Assert.Null(image.texture);
		Assert.Equal(Color.black, camera.backgroundColor);
		AdventureDataControl.staticBackGround = texture;
		data.InitProcess();
		Assert.True(image.enabled);
	}

	[Fact]
	public void PageTurnsByButtonKeysAndWheelAndAClickLocksUntilTheNextWait()
	{
		var adv = Open();
		// Invoking onClick without running a frame shows that the lock is set at once; the next
		// frame releases it with the page at 1.
		Host.Get<Button>(S + "PageButton").onClick.Invoke();
		Assert.True(adv.IsLockInput);
		Player.Frame();
		Assert.False(adv.IsLockInput);
		Assert.Equal(1, Page());
		// A one-frame LeftControl press turns one page, from 1 to 2.
		Host.Key(KeyCode.LeftControl);
		Assert.Equal(2, Page());
		// A PageButton click now locks input without turning the page. The choice Select0 and the
		// Return that follow leave the page at 4, and KeypadEnter and the wheel each add one.
		Host.Click(S + "PageButton");
		Assert.True(adv.IsLockInput);
		Assert.Equal(2, Page());
		Host.Click("Adv/SelectHandler/Select0");
		Host.Key(KeyCode.Return);
		Assert.Equal(4, Page());
		Host.Key(KeyCode.KeypadEnter);
		Assert.Equal(5, Page());
		Wheel(-1);
		Assert.Equal(6, Page());
	}

	[Fact]
	public void SkipAutoAndSceneJumpRunAndStop()
	{
		Open();
		// Holding LeftControl across frames sets LockSkipControl only while it is held; the
		// release frame clears it.
		Input.SetKey(KeyCode.LeftControl, true);
		Player.Frame();
		Assert.True(Data().LockSkipControl);
		Input.SetKey(KeyCode.LeftControl, false);
		Player.Frame();
		Assert.False(Data().LockSkipControl);
		// Tab followed by Y enters jump mode; the cancel button returns to normal, and after 0.2 s
		// the page reads 3.
		Host.Key(KeyCode.Tab);
		Host.Key(KeyCode.Y);
		Assert.Equal(AdvMode.jump, Data().advMode);
		Host.Click(C + "JumpCancelButton");
		Assert.Equal(AdvMode.normal, Data().advMode);
		Host.Run(0.2f);
		Assert.Equal(3, Page());
		Host.Click(C + "SkipButton");
		Assert.Equal(AdvMode.skip, Data().advMode);
		Wheel(-1);
		Assert.Equal(AdvMode.normal, Data().advMode);
		Host.Click(C + "AutoButton");
		Assert.Equal(AdvMode.auto, Data().advMode);
		// Auto mode turns pages by itself, so the page reads 6 after 2.1 s. Y then ends auto mode
		// and LeftAlt starts it again.
		Host.Run(2.1f);
		Assert.Equal(6, Page());
		Host.Key(KeyCode.Y);
		Assert.Equal(AdvMode.normal, Data().advMode);
		Host.Key(KeyCode.LeftAlt);
		Assert.Equal(AdvMode.auto, Data().advMode);
	}

	[Fact]
	public void ScreensOpenOverTheAdvAndGiveItBackOnClose()
	{
		var adv = Open();
		// Save and Load open the same SaveLoadControl, told apart only by its mode.
		Host.Click(S + "SaveButton");
		Assert.Equal(SaveLoadControl.ModeType.Save, Host.Get<SaveLoadControl>(SaveLoad).mode);
		Closes(adv, SaveLoad);
		Host.Click(S + "LoadButton");
		Assert.Equal(SaveLoadControl.ModeType.Load, Host.Get<SaveLoadControl>(SaveLoad).mode);
		Closes(adv, SaveLoad);
		Host.Click(S + "OptionButton");
		Closes(adv, "CoreSystem/OptionControl");
		// F4, a wheel step up and LogSelectButton each open the log. After it closes, the
		// selection is on PageButton.
		Host.Key(KeyCode.F4);
		Closes(adv, Log);
		Assert.Same(GameObject.Find(S + "PageButton"), EventSystem.current.currentSelectedGameObject);
		Wheel(1);
		Closes(adv, Log);
		Host.Click(S + "LogSelectButton");
		Closes(adv, Log);
		Host.Key(KeyCode.Space);
		Assert.False(Window());
		Host.Key(KeyCode.Mouse1);
		Assert.True(Window());
		Host.Key(KeyCode.Return);
		Host.Key(KeyCode.KeypadEnter);
		// Select1 is selected when LogButton opens the log, yet closing the log selects Select0.
		EventSystem.current.SetSelectedGameObject(GameObject.Find("Adv/SelectHandler/Select1"));
		Host.Click(S + "LogButton");
		Closes(adv, Log);
		Assert.Same(GameObject.Find("Adv/SelectHandler/Select0"), EventSystem.current.currentSelectedGameObject);
	}

	[Fact]
	public void QuickLoadFadesBackInAtTheQuickSavedPage()
	{
		Open();
		// Return reaches page 1 before the quick save and KeypadEnter moves past it, so the load
		// has to bring page 1 back. LockSkip is set so that its clearing by the load can be seen.
		Host.Key(KeyCode.Return);
		Host.Click(S + "QuickSaveButton");
		Host.Key(KeyCode.KeypadEnter);
		Data().LockSkip = true;
		Host.Click(S + "QuickLoadButton");
		// At 0.25 s the front view is mid-fade with isLoaded set; by 0.75 s the fade is at 0,
		// isLoaded is cleared and input is free.
		Host.Run(0.25f);
		Assert.InRange(Front(), 0.1f, 0.9f);
		Assert.True(Data().isLoaded);
		Assert.False(Data().LockSkip);
		Host.Run(0.5f);
		Assert.Equal(0f, Front());
		Assert.False(Data().isLoaded);
		Assert.Equal(1, Page());
		Assert.False(Host.Get<AdventureControl>("Adv").IsLockInput);
	}

	[Fact]
	public void DataControlBlackensATextureReleasesLocksAndStopsTheModel()
	{
		var adv = Open();
		var texture = new Texture2D(2, 2);
		Host.Get<AdventureDataControl>("Adv").FillColor(texture);
		Assert.All(texture.GetPixels(), c => Assert.Equal(Color.black, c));
		Data().LockSkipControl = Data().LockSkip = Data().LockJump = Data().LockSaveLoad = true;
		// OnResetControl is static and clears all four lock flags in one call.
		AdventureDataControl.OnResetControl();
		Assert.False(Data().LockSkipControl || Data().LockSkip || Data().LockJump || Data().LockSaveLoad);
		// Once StopPrtocess has run, a PageButton click and 0.1 s of play leave the page at 0.
		adv.StopPrtocess();
		Host.Click(S + "PageButton");
		Host.Run(0.1f);
		Assert.Equal(0, Page());
	}

	[Fact]
	public void SceneJumpDialogYesJumpsToTheNextSceneNoStays()
	{
		var adv = Open();
		// With default options JumpButton asks through the dialog: N keeps page 0 and frees input,
		// while Y jumps to page 4 and is back in normal mode a second later.
		Host.Click(C + "JumpButton");
		Assert.True(Host.Get<ControlBase>("CoreSystem/DialogControl").IsShow);
		Host.Key(KeyCode.N);
		Host.Run(1);
		Assert.Equal(0, Page());
		Assert.False(adv.IsLockInput);
		Host.Click(C + "JumpButton");
		Host.Key(KeyCode.Y);
		Host.Run(1);
		Assert.Equal(4, Page());
		Assert.Equal(AdvMode.normal, Data().advMode);
	}

	[Fact]
	public void SceneJumpWithoutDialogStopsWhenBothSceneSkipOptionsAreOff()
	{
		Open();
		var option = OptionSaveSet.Save;
		// With skipDialog off, JumpButton enters jump mode at once. Zeroing both scene skip
		// options while the option screen is open ends the jump when Escape closes the screen, and
		// a later JumpButton leaves the mode at normal.
		option.defaultOption.skipDialog = false;
		Host.Click(C + "JumpButton");
		Assert.Equal(AdvMode.jump, Data().advMode);
		Host.Click(S + "OptionButton");
		option.advOption.sceneSkipS = option.advOption.sceneSkipH = 0;
		Host.Key(KeyCode.Escape);
		Assert.Equal(AdvMode.normal, Data().advMode);
		Host.Run(0.2f);
		Host.Click(C + "JumpButton");
		Assert.Equal(AdvMode.normal, Data().advMode);
	}

	[Fact]
	public void SkipIsRefusedWhileLockedOrInAJump()
	{
		Open();
		// With LockSkip set, SkipButton changes neither mode nor page; during a jump it leaves
		// jump mode in place.
		Data().LockSkip = true;
		Host.Click(C + "SkipButton");
		Assert.Equal(AdvMode.normal, Data().advMode);
		Assert.Equal(0, Page());
		Data().LockSkip = false;
		OptionSaveSet.Save.defaultOption.skipDialog = false;
		Host.Click(C + "JumpButton");
		Host.Click(C + "SkipButton");
		Assert.Equal(AdvMode.jump, Data().advMode);
	}

	[Fact]
	public void SaveAndLoadAreRefusedWhileTheLogIsOpenOrLocked()
	{
		var adv = Open();
		// The open log blocks Save and QuickSave, and after Escape LockSaveLoad blocks Load and
		// QuickSave. Neither case opens SaveLoadControl, sets IsQuickLoadCall or leaves the ADV
		// locked.
		var mode = Host.Get<SaveLoadMode>("CoreSystem");
		Host.Key(KeyCode.F4);
		Host.Click(S + "SaveButton");
		Host.Click(S + "QuickSaveButton");
		Assert.False(Host.Get<ControlBase>(SaveLoad).IsShow);
		Assert.False(mode.IsQuickLoadCall);
		Host.Key(KeyCode.Escape);
		Data().LockSaveLoad = true;
		Host.Click(S + "LoadButton");
		Host.Click(S + "QuickSaveButton");
		Assert.False(Host.Get<ControlBase>(SaveLoad).IsShow);
		Assert.False(mode.IsQuickLoadCall);
		Assert.False(adv.IsLockInput);
	}

	[Fact]
	public void QuickLoadWithoutAQuickSaveDoesNothing()
	{
		var adv = Open();
		// Host.Log captures console output. With no quick save, the click writes no LoadScene
		// line, sets no isLoaded and leaves input free.
		Assert.DoesNotContain("LoadScene", Host.Log(() => Host.Click(S + "QuickLoadButton")));
		Assert.False(Data().isLoaded);
		Assert.False(adv.IsLockInput);
	}
}
