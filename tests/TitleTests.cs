/*
 * Checks the title screen in both scene variants, Title and TitleF, through theories that run the
 * same steps on each. Boot plays Root, then rewrites the option string and the scene of node 0
 * before GoNode("title"). Those edits must therefore come after Host.Play and before the move.
 * Open also runs 4 s so the title has finished coming in. The helpers read what the screen shows:
 * image and panel alphas, camera z and UI panel y. Host.Log captures the sound and node calls each
 * step writes.
 */
using System.Reflection;
using CoreSystem;
using CoreSystem.AdvSystem;
using CoreSystem.RootManager;
using TitleScene;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests
{
	const string Panel = "Title/TitleCanvas/Title_Panel/Panel/";

	/** Boots through Root with the option given, the node title played by the scene given. */
	static void Boot(string scene, string option = "")
	{
		Host.Play("Root");
		RootManager.Instance.nodesystemdatas.gameVersions.optionString = option;
		RootManager.Instance.nodesystemdatas.nodes[0].scene = scene;
		RootManager.GoNode("title");
	}

	static ControlBase Open(string scene)
	{
		Boot(scene);
		Host.Run(4);
		return Host.Get<ControlBase>("Title");
	}

	static float Alpha(string path) { return Host.Get<Image>(path).color.a; }
	static float Logo() { return Alpha("Title/TitleCanvas/Logo"); }
	static float Logob() { return Alpha("Title/TitleCanvas/Logob"); }
	static float Front() { return Alpha("CoreSystem/FrontView"); }
	/// <summary>
	/// Panel ends in a slash for child paths; trimming it names the panel itself.
	/// </summary>
	static float PanelAlpha() { return Host.Get<CanvasGroup>(Panel.TrimEnd('/')).alpha; }
	static float UiY() { return GameObject.Find("Title/UiCanvas/UiPanel").transform.localPosition.y; }
	static float Z() { return GameObject.Find("MainCamera").transform.localPosition.z; }
	static AdvDataControlUser Data() { return GameDataSaveSet.Instance.advDataControlUser; }

	[Theory, InlineData("Title"), InlineData("TitleF")]
	public void OpenResetsThePlayThenBringsTheTitleIn(string scene)
	{
		Boot(scene);
		// Non-default values are set before the title opens, so its reset to normal mode and to
		// scene -1 can be seen.
		Data().advMode = AdvMode.auto;
		ExtraScene.ExtraControl.scene = 2;
		string log = Host.Log(() => Host.Run(0.1f));
		var title = Host.Get<ControlBase>("Title");
		// The log must hold these three calls in this order.
		Assert.Matches(@"StopAllwoBgm\s+PlayBgm bgm_title\s+PlaySystem se_open", log);
		Assert.Equal(AdvMode.normal, Data().advMode);
		Assert.Equal(-1, ExtraScene.ExtraControl.scene);
		Assert.True(title.IsLockInput);
		// In the first 0.1 s the camera sits at z 150 to 200, the logo and panel are transparent
		// and input is locked. After 4 s more the panel is opaque, the UI panel is at y 25 and one
		// Char image shows at x 0.
		Assert.InRange(Z(), 150, 200);
		Assert.Equal(0f, Logo());
		Assert.Equal(0f, PanelAlpha());
		Host.Run(4);
		Assert.False(title.IsLockInput);
		Assert.Equal(1f, Host.Get<RawImage>("Title/TitleCanvas/Efx").color.a);
		Assert.Equal(1f, PanelAlpha());
		Assert.Equal(25f, UiY());
		var chr = Assert.Single(Object.FindObjectsOfType<Image>(), i => i.name.StartsWith("Char") && i.enabled);
		Assert.Equal(0f, chr.transform.localPosition.x);
		Assert.Equal(1f, chr.color.a);
	}

	[Theory, InlineData("Title"), InlineData("TitleF")]
	public void StartClosesTheTitleIntoTheStory(string scene)
	{
		var title = Open(scene);
		// Start plays se_open, and within 1.95 s it moves the camera to z 400 to 500, takes the
		// logo, panel and UI to 0 and darkens the front. 0.2 s later GoNode start replaces Title
		// with Adv.
		string log = Host.Log(() => { Host.Click(Panel + "StartButton"); Host.Run(1.95f); });
		Assert.Contains("PlaySystem se_open", log);
		Assert.True(title.IsLockInput);
		Assert.InRange(Z(), 400, 500);
		Assert.Equal(0f, Logo() + Logob() + PanelAlpha() + UiY());
		Assert.InRange(Front(), 0.9f, 1f);
		log = Host.Log(() => Host.Run(0.2f));
		Assert.Contains("GoNode start", log);
		Assert.NotNull(GameObject.Find("Adv"));
		Assert.Null(GameObject.Find("Title"));
	}

	[Theory, InlineData("Title"), InlineData("TitleF")]
	public void SettingsOpenOverTheTitleAndComeBackToIt(string scene)
	{
		var title = Open(scene);
		var setting = Host.Get<ControlBase>("CoreSystem/SettingControl");
		// Settings move the camera to z 100 and hide the title. After Escape and 1.1 s the camera
		// is back at z 0, with Logob at 0.25 rather than the 1 seen after Load or Option.
		Host.Click(Panel + "SettingButton");
		Host.Run(1);
		Assert.True(setting.IsShow);
		Assert.True(title.IsLockInput);
		Assert.Equal(100f, Z());
		Assert.Equal(0f, Logo() + Logob() + PanelAlpha() + UiY());
		Host.Key(KeyCode.Escape);
		Host.Run(1.1f);
		Assert.False(setting.IsShow);
		Assert.False(title.IsLockInput);
		Assert.Equal(0f, Z());
		Assert.Equal(1f, Logo());
		Assert.Equal(0.25f, Logob());
		Assert.Equal(1f, PanelAlpha());
		Assert.Equal(25f, UiY());
	}

	[Theory, InlineData("Title"), InlineData("TitleF")]
	public void RecollectionClosesTheTitleIntoTheExtraScreen(string scene)
	{
		Open(scene);
		// Extra stops the BGM and sets RecollectionMode within 0.45 s while the front darkens; 0.1
		// s later GoNode bonus shows Extra.
		string log = Host.Log(() => { Host.Click(Panel + "ExtraButton"); Host.Run(0.45f); });
		Assert.Contains("StopBgm", log);
		Assert.True(Data().RecollectionMode);
		Assert.InRange(Front(), 0.9f, 1f);
		log = Host.Log(() => Host.Run(0.1f));
		Assert.Contains("GoNode bonus", log);
		Assert.True(Host.Get<ControlBase>("Extra").IsShow);
	}

	[Theory]
	[InlineData("Title", "TutorialButton", "tutorial")]
	[InlineData("TitleF", "TutorialButton", "tutorial")]
	[InlineData("Title", "DebugButton", "debug")]
	[InlineData("TitleF", "DebugButton", "debug")]
	public void TutorialAndDebugStartGoToTheirNodes(string scene, string button, string node)
	{
		Open(scene);
		// Tutorial sets RecollectionMode, keeps auto mode and stops the BGM. Debug resets to
		// normal mode and logs start.root at the click. Both reach the Adv scene within 0.6 s.
		bool tutorial = button == "TutorialButton";
		Data().advMode = AdvMode.auto;
		string log = Host.Log(() => Host.Get<Button>(Panel + button).onClick.Invoke());
		Assert.Equal(tutorial, Data().RecollectionMode);
		Assert.Equal(tutorial ? AdvMode.auto : AdvMode.normal, Data().advMode);
		Assert.Equal(!tutorial, log.Contains("start.root"));
		log += Host.Log(() => Host.Run(0.6f));
		Assert.Equal(tutorial, log.Contains("StopBgm"));
		Assert.Contains("GoNode " + node, log);
		Assert.NotNull(GameObject.Find("Adv"));
	}

	[Theory, InlineData("Title"), InlineData("TitleF")]
	public void LoadAndOptionComeBackToTheTitleAndQuitAsks(string scene)
	{
		var title = Open(scene);
		// Load and Option each open over the title and give input back after Escape and 0.1 s.
		foreach(var (button, screen) in new[] { ("LoadButton", "SaveLoadControl"), ("OptionButton", "OptionControl") })
		{
			Host.Click(Panel + button);
			Assert.True(Host.Get<ControlBase>("CoreSystem/" + screen).IsShow);
			Host.Key(KeyCode.Escape);
			Host.Run(0.1f);
			Assert.False(Host.Get<ControlBase>("CoreSystem/" + screen).IsShow);
			Assert.False(title.IsLockInput);
		}
		Assert.Equal(1f, Logob());
		Assert.Equal(25f, UiY());
		// N on the quit dialog keeps the application playing and frees input; Y stops the
		// application at once.
		Host.Click(Panel + "QuitButton");
		Host.Key(KeyCode.N);
		Host.Run(0.1f);
		Assert.True(Application.isPlaying);
		Assert.False(title.IsLockInput);
		Host.Click(Panel + "QuitButton");
		Host.Key(KeyCode.Y);
		Assert.False(Application.isPlaying);
	}

	[Fact]
	public void HandoverShowsTheSettingsThenGoesOnToTheTitle()
	{
		// Handover starts with the camera at z -100, and after 2.5 s the settings show at z 100
		// with a clear front. Return stops the BGM, plays se_start and closes both screens within
		// 1.95 s, with the camera at 800 to 1000. 0.2 s later GoNode title replaces Handover.
		Host.Play("Handover");
		var handover = Host.Get<ControlBase>("Handover");
		var setting = Host.Get<ControlBase>("CoreSystem/SettingCanvas");
		Assert.Equal(-100f, Z(), 0);
		Host.Run(2.5f);
		Assert.True(setting.IsShow);
		Assert.Equal(100f, Z());
		Assert.Equal(0f, Front());
		string log = Host.Log(() => { Host.Key(KeyCode.Return); Host.Run(1.95f); });
		Assert.Matches(@"StopBgm\s+PlaySystem se_start", log);
		Assert.False(setting.IsShow);
		Assert.False(handover.IsShow);
		Assert.InRange(Z(), 800, 1000);
		Assert.InRange(Front(), 0.9f, 1f);
		log = Host.Log(() => Host.Run(0.2f));
		Assert.Contains("GoNode title", log);
		Assert.NotNull(GameObject.Find("Title"));
		Assert.Null(GameObject.Find("Handover"));
	}

	[Theory]
	[InlineData("Title", "demoadv", true, false)]
	[InlineData("Title", "demoslg", true, false)]
	[InlineData("Title", "full", true, true)]
	[InlineData("TitleF", "demoadv", true, true)]
	[InlineData("TitleF", "", false, false)]
	public void ButtonThreeFollowsTheDemoOptionOnTitleAndExtrabtnOnTitleF(string scene, string option, bool extrabtn, bool shown)
	{
		Boot(scene, option);
		Host.Run(0.1f);
		var control = Host.Get<ControlBase>("Title");
		// extrabtn is private, so reflection forces it false and OnTitleSetting runs again to
		// apply it; only the TitleF row with an empty option takes this path.
		if(!extrabtn)
		{
			typeof(TitleFControl).GetField("extrabtn", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, false);
			((TitleFControl)control).OnTitleSetting();
		}
		// On Title, ExtraButton shows only with the full option; on TitleF it shows whenever
		// extrabtn is on. LoadButton is there in every case.
		Assert.Equal(shown, GameObject.Find(Panel + "ExtraButton") != null);
		Assert.NotNull(GameObject.Find(Panel + "LoadButton"));
	}
}
