/*
 * Sets up the title screen, plays its BGM and opening motion, and routes each menu button. Each
 * handler locks input, records its choice in the static titleMode and asks CoreModalControl for a
 * named node. OnClose reads that mode to pick the exit motion, and OnOpen resets it to standby.
 * The option strings demoadv and demoslg hide the fourth button.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CoreSystem;
using CoreSystem.Expander;
using CoreSystem.AssetLoader;

namespace TitleScene
{
	public class TitleControl :  ControlBase, IModalStartDelay
	{
        [SerializeField, SetComponent("this")]
		TitleFView _ViewBase;

        public enum TitleMode
        {
            standby,

            setting,

            start,

            extra,

            tutorial,

            debug
        }

        /// <summary>
        /// Static, so a handler's choice survives until OnClose runs; Awake returns it to standby
        /// each time this component wakes.
        /// </summary>
        public static TitleMode titleMode;

        [SerializeField] string _bgmName;

        [SerializeField] GameObject[] _buttons;

        /// <summary>
        /// Stays empty unless RootManager.isStart is true, and an empty value hides no button.
        /// </summary>
        string _titleSettingMode = string.Empty;

        void Awake()
		{
            if (CoreSystem.RootManager.RootManager.isStart)
            {
                _titleSettingMode = CoreSystem.RootManager.RootManager.Instance.nodesystemdatas.gameVersions.optionString;
            }
            titleMode = TitleMode.standby;

            CoreSystem.GameDataSaveSet.Instance.advDataControlUser.RecollectionMode = false;

            // Must follow the read of the option string, because OnTitleSetting switches on it.
            OnTitleSetting();
        }

        public void OnTitleSetting()
        {
            switch (_titleSettingMode)
            {
                case "demoadv":
                case "demoslg":
                    // Needs at least four entries in _buttons; any other option string leaves the
                    // fourth button as the scene set it.
                    _buttons[3].SetActive(false);
                    break;
            }
        }

        void Start()
		{
            // These resets run before the view is initialised and before this object becomes the
            // active modal.
            GameDatas.Instance.ProcessInit();

            GameDataSaveSet.Instance.ClearFlag();

            ExtraScene.ExtraControl.ResetScene();

            InformationCutinControl.ClearQueue();

            _ViewBase.SetInitialize(null);

            CoreModalControl.Instance.ActiveModal(gameObject);
		}

		void Update()
		{
		}

        public void OnInitStart(ButtonEventData e)
        {
            OnlockInput();

            titleMode = TitleMode.setting;

            // Runs as a separate coroutine, so SettingControl is activated in the same frame while
            // the motion plays; InitStart instead waits for the motion.
            StartCoroutine(_ViewBase.StartSettingMotion());

            CoreModalControl.Instance.ActiveModal("SettingControl");
        }
        public override IEnumerator OnLoadAsset()
        {
            yield break;
        }

        public IEnumerator InitStart()
        {
            yield return _ViewBase.StartSettingMotion();

            CoreModalControl.Instance.ActiveModal("SettingControl");
            yield break;
        }

        public void OnDebugStart()
        {
            OnlockInput();
            titleMode = TitleMode.debug; 
            Debug.Log("start.root");
            GameDataSaveSet.Instance.advDataControlUser.advMode = CoreSystem.AdvSystem.AdvMode.normal;   

            // OnClose has an empty debug case, so this route leaves with no exit motion.
            CoreModalControl.Instance.RestorModalGoNode("debug");

        }

        public void OnSceneRecollection(ButtonEventData e)
        {
            OnlockInput();         
            titleMode = TitleMode.extra;   

            // The bonus and tutorial routes both turn RecollectionMode on; Awake turns it off on
            // the next load.
            GameDataSaveSet.Instance.advDataControlUser.RecollectionMode = true;

            CoreModalControl.Instance.RestorModalGoNode("bonus");
        }


        public void OnSceneTutorial(ButtonEventData e)
        {

            OnlockInput();          
            titleMode = TitleMode.tutorial;   

            GameDataSaveSet.Instance.advDataControlUser.RecollectionMode = true;

            CoreModalControl.Instance.RestorModalGoNode("tutorial");
        }

        public IEnumerator SceneTutorial()
        {
            OnlockInput();

            yield return _ViewBase.CloseMotion();

            Debug.Log("start.root");
            titleMode = TitleMode.tutorial;
            
            yield break;
        }



        public void OnQuit(ButtonEventData e)
        {
            DialogControl.QuitDialog();
        }

        public override IEnumerator OnOpen()
        {
            if (IsShow == false)
            {
                IsShow = true;

                // On a first show the BGM is loaded and started before the opening motion, and
                // input is unlocked only after that motion.
                yield return PlayBgm();


                yield return _ViewBase.OnOpenMotion();


                OnUnlockInputFirst();
            }
            else
            {
                // On a later open input returns at once, and the back motion plays only while
                // titleMode is still setting.
                OnUnlockInput();

                if(titleMode == TitleMode.setting)
                {
                    yield return _ViewBase.OnStartSettingBackMotion();
                }
            }

            // Reached on both branches, so any mode a handler left behind is cleared.
            titleMode = TitleMode.standby;
        }

        public override IEnumerator OnClose()
        {
            IsShow = false;

            OnlockInput();

            // Standby and setting have no case, so closing in those modes plays no motion.
            switch (titleMode)
            { case TitleMode.start:

                    yield return _ViewBase.DirectStartMotion();

                    break;

                case TitleMode.extra:

                    yield return _ViewBase.CloseMotion();

                    break;
                case TitleMode.tutorial:

                    yield return _ViewBase.CloseMotion();

                    break;
                case TitleMode.debug:
                    

                    break;
            }
        }


        public override void OnKeyUpdate()
        {
        }


        public override void OnRightClick()
        {
        }


        public override void OnClick()
        {
        }

        public IEnumerator PlayBgm()
        {
            if (!string.IsNullOrEmpty(_bgmName))
            {
                // An empty _bgmName skips loading entirely, and a null clip after mounting plays
                // nothing.
                yield return AssetLoad.AssetBundleMount(_bgmName);

                AudioClip bgmAudioClip = AssetLoad.LoadToUnMount<AudioClip>(_bgmName);

                if (bgmAudioClip != null)
                {
                    CoreSystem.SoundManager.SoundManager5.Instance.PlayBgm(bgmAudioClip, _bgmName, 0);
                }
            }
        }

        public void OnLoadShow(ButtonEventData e)
        {
            SaveLoadMode.OnShow(SaveLoadControl.ModeType.Load, true);
        }

        public void OnOptionShow(ButtonEventData e)
        {
            OptionControl.OnShow(true);
        }

        public void OnStart(ButtonEventData e)
        {
            OnlockInput();
            titleMode = TitleMode.start;

            CoreModalControl.Instance.RestorModalGoNode("start");

        }
	}
}
