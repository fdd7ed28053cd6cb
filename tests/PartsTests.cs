/*
 * Checks smaller parts one at a time: the debug switch menu and its items, CDebug.Logx, pieces of
 * the Parts scene, MaterialFactory, and StatusHandlerBase through a small subclass. The Parts
 * scene pieces are menu selection driving the camera, ThrowSelectableEvent, the wheel,
 * RasterScroll and the MenuView fade. Menu() resets GameDatas.debugSwitch before GetEventList
 * builds the items, and the debug tests read and write the static save sets that Host.Play
 * replaces. Scene tests select objects through EventSystem.current inside a coroutine, so the
 * selection lands within a frame that Player runs.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using CoreSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

public class PartsTests
{
	/// <summary>
	/// Exposes StopStartCoroutine and IsSetData to the tests and counts each SetData call in sets.
	/// </summary>
	class Status : StatusHandlerBase
	{
		public int sets;
		public override void SetData(params object[] obj) { this.sets++; }
		public void Restart(IEnumerator routine) { this.StopStartCoroutine(routine); }
		public bool Set(object data, params object[] obj) { return this.IsSetData(data, obj); }
	}

	/// <summary>
	/// Never ends and adds one to frames[0] on each resume. The count sits in an array because an
	/// iterator cannot take a ref parameter, so the test reads it from outside.
	/// </summary>
	static IEnumerator Count(int[] frames)
	{
		for(;;)
		{
			frames[0]++;
			yield return null;
		}
	}

	static DebugSwitchFunction Menu()
	{
		// Two false switches are set before GetEventList, so the switch titles end in =False and
		// one call each flips them to true.
		GameDatas.debugSwitch = new bool[2];
		DebugSwitchFunction.Instance.GetEventList();
		return DebugSwitchFunction.Instance;
	}

	[Fact]
	public void DebugMenuSetsFlipsAndClearsThroughItsItems()
	{
		Host.Play("Adv");
		Host.Run(1);
		var menu = Menu();
		var items = menu.GetMethodList();
		Assert.Equal(new[] { "Debug Level", "difficulty", "difficulty2", "ミッションフルオープン=False", "デバグ表示=False", "既読全削除" }, items.Select(m => m.Title));
		Assert.NotEmpty(SystemDataSet.Save.advDataControl.readLog);
		// Values are strings. EventCall on every index applies them: debug level 2, difficulties 3
		// and 4, both switches flipped to true and the read log emptied.
		items[0].Value = "2";
		items[1].Value = "3";
		items[2].Value = "4";
		for(int i = 0; i < items.Count; i++)
		{
			menu.EventCall(i);
		}
		Assert.Equal(2, GameDatas.debugLevel);
		Assert.Equal(3, GameDataSaveSet.Instance.userGameData.difficulty);
		Assert.Equal(4, GameDataSaveSet.Instance.userGameData.difficulty2);
		Assert.Equal(new[] { true, true }, GameDatas.debugSwitch);
		Assert.Empty(SystemDataSet.Save.advDataControl.readLog);
		// UpdateEventCall rewrites the title from the switch, which is now true.
		menu.UpdateEventCall(items[3]);
		Assert.Equal("ミッションフルオープン=True", items[3].Title);
	}

	[Fact]
	public void MenuRefreshReadsAnEditAndLeavesAPlainActionAlone()
	{
		GameDataSaveSet.Instance = new GameDataSaveSet();
		var menu = Menu();
		var items = menu.GetMethodList();
		// The difficulty is changed behind the menu. Refreshing item 1 reads it back as "5", while
		// refreshing item 5 only renews its title and leaves the read log at one entry.
		GameDataSaveSet.Instance.userGameData.difficulty = 5;
		SystemDataSet.Save.advDataControl.readLog.Add("page");
		menu.UpdateEventCall(items[1]);
		menu.UpdateEventCall(items[5]);
		Assert.Equal("5", items[1].Value);
		Assert.Equal("difficulty", items[1].Title);
		Assert.Equal("既読全削除", items[5].Title);
		Assert.Single(SystemDataSet.Save.advDataControl.readLog);
	}

	[Fact]
	public void DifficultiesWithoutSaveDataReadZero()
	{
		// Without save data, the difficulty calls apply nothing and write "0" back into Value,
		// replacing 3 and 4.
		GameDataSaveSet.Instance = null;
		var menu = Menu();
		var items = menu.GetMethodList();
		items[1].Value = "3";
		items[2].Value = "4";
		menu.EventCall(1);
		menu.EventCall(2);
		Assert.Equal("0", items[1].Value);
		Assert.Equal("0", items[2].Value);
	}

	[Fact]
	public void LogxTagsTheMessageWithItsCategory()
	{
		// Logx writes the category in a colour tag through the console, yellow as hex for ADV and
		// white by name for CHAR, followed by the message.
		Assert.Equal("<color=#ffff00ff>[ADV]</color> page" + Environment.NewLine, Host.Log(() => CDebug.Logx(CDEnum.ADV, "page")));
		Assert.Equal("<color=white>[CHAR]</color> face" + Environment.NewLine, Host.Log(() => CDebug.Logx(CDEnum.CHAR, "face")));
	}

	/** Selects the object inside the next frame, as the EventSystem does, and runs that frame. */
	static void SelectInAFrame(string path)
	{
		// The coroutine runs on MenuView, so the selection happens during the Player.Frame that
		// follows and not before it.
		Host.Get<MenuView>("MenuView").StartCoroutine(Select(GameObject.Find(path)));
		Player.Frame();
	}

	static IEnumerator Select(GameObject target)
	{
		yield return null;
		EventSystem.current.SetSelectedGameObject(target);
	}

	[Fact]
	public void SelectingStartAndStopTurnsTheCameraFlowOnAndOffAtTheEndOfTheFrame()
	{
		Host.Play("Parts");
		var camera = GameObject.Find("MainCamera").transform;
		Input.mousePosition = new Vector3(960, 540, 0);
		// Selecting Start leaves the camera at zero in its own frame; the next frame turns it to
		// (-15, 15, 0) with the mouse at (960, 540).
		SelectInAFrame("Menu/Start");
		Assert.Equal(Vector3.zero, camera.localEulerAngles);
		Player.Frame();
		Assert.Equal(new Vector3(-15, 15, 0), camera.localEulerAngles);
		Input.mousePosition = new Vector3(640, 0, 0);
		// Selecting Stop with the mouse at (640, 0) sets (30, 0, 0) in that frame. Moving the
		// mouse afterwards changes nothing, so the flow has stopped.
		SelectInAFrame("Menu/Stop");
		Assert.Equal(new Vector3(30, 0, 0), camera.localEulerAngles);
		Input.mousePosition = new Vector3(960, 360, 0);
		Player.Frame();
		Assert.Equal(new Vector3(30, 0, 0), camera.localEulerAngles);
	}

	[Fact]
	public void NextSelectsItsNeighbourAtTheEndOfTheFrameUnlessItHasNoDirection()
	{
		Host.Play("Parts");
		// Selecting Next logs ThrowEventInvoke and passes the selection on to Start.
		Assert.Contains("ThrowEventInvoke", Host.Log(() => SelectInAFrame("Menu/Next")));
		Assert.Same(GameObject.Find("Menu/Start"), EventSystem.current.currentSelectedGameObject);
		// With no direction, nothing is logged and Next stays selected. With left it also stays,
		// until Stop is moved to x = -100, to the left of Next.
		GameObject.Find("Menu/Next").GetComponent<ThrowSelectableEvent>().selectDirection = ThrowSelectableEvent.SelectDirect.none;
		Assert.Empty(Host.Log(() => SelectInAFrame("Menu/Next")));
		Assert.Same(GameObject.Find("Menu/Next"), EventSystem.current.currentSelectedGameObject);
		GameObject.Find("Menu/Next").GetComponent<ThrowSelectableEvent>().selectDirection = ThrowSelectableEvent.SelectDirect.left;
		SelectInAFrame("Menu/Next");
		Assert.Same(GameObject.Find("Menu/Next"), EventSystem.current.currentSelectedGameObject);
		GameObject.Find("Menu/Stop").transform.localPosition = new Vector3(-100, 0, 0);
		SelectInAFrame("Menu/Next");
		Assert.Same(GameObject.Find("Menu/Stop"), EventSystem.current.currentSelectedGameObject);
	}

	[Fact]
	public void WheelTurnsWhileAnArrowIsHeld()
	{
		Host.Play("Parts");
		var wheel = Host.Get<Rigidbody>("Wheel");
		var material = Host.Get<Renderer>("Wheel").material;
		// Holding UpArrow for 1 s gives an angular velocity x of -20 and _MotionAmount 0.2, and a
		// second more gives 0.25. Holding DownArrow for 2.5 s then gives 10 and -0.1.
		Input.SetKey(KeyCode.UpArrow, true);
		Host.Run(1);
		Assert.Equal(-20f, wheel.angularVelocity.x, 3);
		Assert.Equal(0.2f, material.GetFloat("_MotionAmount"), 3);
		Host.Run(1);
		Assert.Equal(0.25f, material.GetFloat("_MotionAmount"));
		Input.SetKey(KeyCode.UpArrow, false);
		Input.SetKey(KeyCode.DownArrow, true);
		Host.Run(2.5f);
		Assert.Equal(10f, wheel.angularVelocity.x, 3);
		Assert.Equal(-0.1f, material.GetFloat("_MotionAmount"), 3);
		Input.SetKey(KeyCode.DownArrow, false);
	}

	[Fact]
	public void RasterScrollBlitsTheCameraThroughItsMaterial()
	{
		Host.Play("Parts");
		// The material is private, so it is read by reflection from the field named material.
		var material = (Material)typeof(RasterScroll).GetField("material", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Host.Get<RasterScroll>("MainCamera"));
		Assert.Equal("Custom/RasterScroll", material.shader.name);
		// A frame run after clearing RenderTexture.active leaves it set again, showing that the
		// camera pass ran.
		RenderTexture.active = null;
		Player.Frame();
		Assert.NotNull(RenderTexture.active);
		Assert.Equal(1f, material.GetFloat("_speed"));
		Assert.Equal(0.5f, material.GetFloat("_amplitude"));
	}

	[Fact]
	public void MenuViewFadesItsFrontOutAndIn()
	{
		Host.Play("Parts");
		var menu = Host.Get<MenuView>("MenuView");
		var front = Host.Get<Image>("MenuView/Front");
		// The front starts opaque black. OpenMotion fades it over 0.5 s, reaching 0.5 at 0.25 s,
		// and then deactivates it.
		Assert.Equal(new Color(0, 0, 0, 1), front.color);
		menu.StartCoroutine(menu.OpenMotion());
		Host.Run(0.25f);
		Assert.Equal(0.5f, front.color.a, 3);
		Host.Run(0.25f);
		Assert.Equal(0f, front.color.a);
		Assert.False(front.gameObject.activeSelf);
		// CloseMotion reactivates the front at once and brings it back to opaque over 0.3 s,
		// reaching 0.5 at 0.15 s.
		menu.StartCoroutine(menu.CloseMotion());
		Assert.True(front.gameObject.activeSelf);
		Host.Run(0.15f);
		Assert.Equal(0.5f, front.color.a, 3);
		Host.Run(0.15f);
		Assert.Equal(new Color(0, 0, 0, 1), front.color);
	}

	[Fact]
	public void MaterialFactoryMakesOneMaterialPerShaderAndDestroysThem()
	{
		var factory = new MaterialFactory();
		// Get names the material with a PostFX prefix and the shader's last path part and marks it
		// DontSave. It returns the same instance for the same shader until Dispose destroys it; a
		// destroyed Unity object converts to false, and the next Get makes a new one.
		var material = factory.Get("Custom/RasterScroll");
		Assert.Equal("PostFX - RasterScroll", material.name);
		Assert.Equal(HideFlags.DontSave, material.hideFlags);
		Assert.Same(material, factory.Get("Custom/RasterScroll"));
		factory.Dispose();
		Assert.False(material);
		Assert.NotSame(material, factory.Get("Custom/RasterScroll"));
	}

	[Fact]
	public void MaterialFactoryRejectsAnUnknownShader()
	{
		// An unknown shader name throws ArgumentException.
		Assert.Throws<ArgumentException>(() => new MaterialFactory().Get("Hidden/Unknown"));
	}

	[Fact]
	public void StatusHandlerKeepsOneCoroutineAndSetsOnlyPlainData()
	{
		var status = new GameObject("Status").AddComponent<Status>();
		int[] first = { 0 }, second = { 0 };
		// The second Restart stops the first routine after it has counted 1, while the second goes
		// on to 7 within 0.1 s.
		status.Restart(Count(first));
		status.Restart(Count(second));
		Host.Run(0.1f);
		Assert.Equal(1, first[0]);
		Assert.Equal(7, second[0]);
		// With no extra argument Set returns false; with one it returns true, and sets is 1 after
		// both calls.
		Assert.False(status.Set("data"));
		Assert.True(status.Set("data", 1));
		Assert.Equal(1, status.sets);
	}
}
