/*
 * Playing Root for 4 s boots into a title that is shown with input open, its logo and panel
 * opaque, the front view clear and one Char image enabled. Handover played alone is not counted as
 * started, and RootManager.GoNode moves from it to Title, leaving a single CoreModalControl.
 */
using CoreSystem.RootManager;
using TitleScene;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
	[Fact]
	public void RootBootsIntoTheOpenTitle()
	{
		Host.Play("Root");
		Host.Run(4);
		Assert.True(RootManager.isStart);
		Assert.True(Host.Get<TitleControl>("Title").IsShow);
		Assert.False(Host.Get<TitleControl>("Title").IsLockInput);
		Assert.Equal(1f, Host.Get<Image>("Title/TitleCanvas/Logo").color.a);
		Assert.Equal(1f, Host.Get<CanvasGroup>("Title/TitleCanvas/Title_Panel").alpha);
		Assert.Equal(0f, GameObject.Find("MainCamera").transform.localPosition.z);
		Assert.Equal(0f, Host.Get<Image>("CoreSystem/FrontView").color.a);
		Assert.StartsWith("Version 1.0.0", Host.Get<TMPro.TextMeshProUGUI>("Title/UiCanvas/UiPanel/GameText").text);
		Assert.EndsWith("1280x720@60Hz", Host.Get<TMPro.TextMeshProUGUI>("Title/UiCanvas/UiPanel/SystemText").text);
		Assert.Single(Object.FindObjectsOfType<Image>(), i => i.name.StartsWith("Char") && i.enabled);
	}

	[Fact]
	public void SceneBuiltAloneCountsAsItsNodeAndGoesOnFromIt()
	{
		Host.Play("Handover");
		Assert.False(RootManager.isStart);
		RootManager.GoNode();
		Host.Run(0.1f);
		Assert.NotNull(GameObject.Find("Title"));
		Assert.Null(GameObject.Find("Handover"));
		Assert.NotNull(GameObject.Find("CoreSystem"));
		Assert.Single(Object.FindObjectsOfType<CoreSystem.CoreModalControl>());
	}
}
