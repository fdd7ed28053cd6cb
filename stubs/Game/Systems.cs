// Stand-ins for the game's systems outside these scripts: asset bundles, sound and the save/load
// mode (a quick save keeps the ADV page; a quick load blacks the screen out and reloads the ADV
// scene at that page).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CoreSystem.AdvSystem;

namespace CoreSystem
{
	public static class AssetLoad
	{
		private static readonly HashSet<string> _mounted = new HashSet<string>();

		public static IEnumerator AssetBundleMount(string name)
		{
			_mounted.Add(name);
			yield return null;
		}

		/** The asset of a mounted bundle, which is unmounted; null if it is not mounted. */
		public static T LoadToUnMount<T>(string name) where T : Object, new()
		{
			return _mounted.Remove(name) ? new T { name = name } : null;
		}
	}

	public class SaveLoadMode : CoreMonoBehaviour
	{
		/** The page of the quick save, -1 for none. */
		public int quickSavePage = -1;

		public bool IsQuickLoadCall { get { return this.quickSavePage >= 0; } }

		public static void OnShow(SaveLoadControl.ModeType mode, bool fromTitle = false)
		{
			GameObject screen = GameObject.Find("SaveLoadControl");
			screen.GetComponent<SaveLoadControl>().mode = mode;
			CoreModalControl.Instance.ActiveModal(screen);
		}

		public void QuickSaveCall(bool notice)
		{
			this.quickSavePage = GameObject.Find("Adv/AdvPlayer").GetComponent<AdventureDataModel>().page;
			CDebug.Logx(CDEnum.DATA, "QuickSave page " + this.quickSavePage);
			GameObject.Find("Adv").GetComponent<AdventureControl>().OnUnlockInput();
		}

		public void QuickLoadCall()
		{
			GameDataSaveSet.Instance.advDataControlUser.isLoaded = true;
			GameObject.Find("CoreSystem/FrontView").GetComponent<Image>().color = Color.black;
			CoreModalControl.Instance.RestorModal();
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		}
	}
}

namespace CoreSystem.SoundManager
{
	/** Plays nothing: it logs what would play. */
	public class SoundManager5
	{
		public static SoundManager5 Instance { get; } = new SoundManager5();

		public void PlayBgm(AudioClip clip, string name, float fadeTime)
		{
			Debug.Log("PlayBgm " + name);
		}

		public void StopBgm(float fadeTime)
		{
			Debug.Log("StopBgm");
		}

		public void PlaySystem(AudioClip clip)
		{
			Debug.Log("PlaySystem " + clip.name);
		}

		public void StopAllwoBgm()
		{
			Debug.Log("StopAllwoBgm");
		}
	}
}
