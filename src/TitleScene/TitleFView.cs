/*
 * Runs the title screen's transitions as coroutines built from DOTween tweens on one set of
 * serialized scene references: an opening reveal, exits for starting the game or opening settings,
 * a return from settings and a handover entry. The coroutines share the camera, logos and panels,
 * so each one sets or tweens them to its own end state rather than relying on the previous one.
 * The camera's local z acts as a dolly: 0 at rest, 100 for settings, and further out for the
 * exits. Most coroutines end with a real-time wait that matches their longest tween, and the
 * _FrontView calls are started but not awaited, except in CloseMotion. SetInitialize fills the
 * system and version texts and stops BGM.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using _CoreSystem;
using CoreSystem;
using CoreSystem.UIComponent;
using CoreSystem.SoundManager;
using TMPro;
using Live2D.Cubism.Rendering;

namespace TitleScene
{
    //====================================================
    /// <summary>
    /// タイトル画面
    /// </summary>
    public class TitleFView : ViewBase
    {
        //====================================================
        // インスペクター用フィールド

        [SerializeField]
        [SetComponent("TitleCanvas/Logo")]
        private Image _Logo;
        /// <summary>
        /// Secondary logo; coming back from settings fades it only to 0.25 alpha, while _Logo
        /// returns to full.
        /// </summary>
        [SerializeField]
        [SetComponent("TitleCanvas/Logob")]
        private Image _Logob;
        [SerializeField]
        private RawImage _efxImage;
        /// <summary>
        /// Candidate character images; ShowMotion enables only one of them, chosen at random.
        /// </summary>
        [SerializeField]
        private Image[] _Char;

        [SerializeField]
        [SetComponent("TitleCanvas/Title_Panel")]
        private CanvasGroup _Title_Panel;

        /// <summary>
        /// Faded through its CanvasGroup, so the Panel object needs that component.
        /// </summary>
        [SerializeField]
        [SetComponent("TitleCanvas/Title_Panel/Panel")]
        private RectTransform _Panel;

        /// <summary>
        /// Its anchored y marks the state: 0 before the reveal and after the exits, 25 when shown,
        /// 60 after StopMotion.
        /// </summary>
        [SerializeField]
        [SetComponent("UiCanvas/UiPanel")]
        private RectTransform _UiPanel;

        [SerializeField]
        [SetComponent("UiCanvas/UiPanel/GameText")]
        private TextMeshProUGUI _GameText;

        [SerializeField]
        [SetComponent("UiCanvas/UiPanel/SystemText")]
        private TextMeshProUGUI _SystemText;

        [SerializeField]
        [SetComponent("./MainCamera")]
        private GameObject _MainCamera;

        [SerializeField]
        private AudioClip _opneSound;

        [SerializeField]
        private AudioClip _startSound;

        [SerializeField]
        private RawImage _colors;

        //====================================================
        // unityメソッド

        private void Awake()
        {
        }
        private void Start()
        {
        }

        private void Update()
        {
        }

        /// <summary>
        /// 終了モーション
        /// </summary>
        public IEnumerator CloseMotion()
        {
            SoundManager5.Instance.StopBgm(0.5f);

            // Yields on the front view's close, so this coroutine lasts as long as that motion.
            yield return _FrontView.CloseMotion(0.5f, this);
        }
        public IEnumerator StartMotion()
        {
            SoundManager5.Instance.StopBgm(1f);

            if (_startSound != null)
            {
                SoundManager5.Instance.PlaySystem(_startSound);
            }

            // The camera pushes out to z=1000 while accelerating; the 2 s wait below lets this 2 s
            // tween finish.
            _MainCamera.transform.DOLocalMove(new Vector3(0, 0, 1000), 2f).SetEase(Ease.InQuint);

            // Not yielded, so the front view closes at the same time as the camera move.
            _FrontView.CloseMotion(1, 1, this);

            // 余韻
            yield return new WaitForSecondsRealtime(2f);
        }
        /// <summary>
        /// Same exit as StartMotion, but it plays the opening sound, pushes only to z=500 and also
        /// hides the title elements; each field is null-checked.
        /// </summary>
        public IEnumerator DirectStartMotion()
        {
            if (_opneSound != null)
            {
                SoundManager5.Instance.PlaySystem(_opneSound);
            }

            _MainCamera.transform.DOLocalMove(new Vector3(0, 0, 500), 2f).SetEase(Ease.InQuint);

            if (_Logo!=null)
            {
                _Logo.DOFade(0, 0.5f).SetEase(Ease.Linear);
            }
            if (_Logob!=null)
            {
                _Logob.DOFade(0, 0.5f).SetEase(Ease.Linear);
            }

            if (_Panel != null)
            {
                _Panel.GetComponent<CanvasGroup>().DOFade(0, 0.5f).SetEase(Ease.Linear);
            }
            if (_UiPanel!=null)
            {
                // Drops the UI panel from its shown y of 25 back to 0.
                _UiPanel.DOAnchorPosY(0, 0.5f).SetEase(Ease.InQuart);
            }

            _FrontView.CloseMotion(1, 1, this);

            // 余韻
            yield return new WaitForSecondsRealtime(2f);
        }

        /// <summary>
        /// Settings entry: a shorter 1 s dolly to z=100 and the same hide, with no sound or front
        /// view change.
        /// </summary>
        public IEnumerator StartSettingMotion()
        {
            _MainCamera.transform.DOLocalMove(new Vector3(0, 0, 100), 1f).SetEase(Ease.InOutCubic);

            if (_Logo != null)
            {
                _Logo.DOFade(0, 0.5f).SetEase(Ease.Linear);
            }
            if (_Logob != null)
            {
                _Logob.DOFade(0, 0.5f).SetEase(Ease.Linear);
            }

            if (_Panel != null)
            {
                _Panel.GetComponent<CanvasGroup>().DOFade(0, 0.5f).SetEase(Ease.Linear);
            }
            if (_UiPanel != null)
            {
                _UiPanel.DOAnchorPosY(0, 0.5f).SetEase(Ease.InQuart);
            }

            yield return new WaitForSecondsRealtime(1f);
        }

        public Coroutine OnStartSettingBackMotion(params object[] arg)
        {
            // Starts the coroutine on this component and returns the handle, so the caller can
            // yield until it ends.
            return StartCoroutine(
                StartSettingBackMotion()
                );
        }

        public IEnumerator StartSettingBackMotion()
        {
            // Returning from settings reverses StartSettingMotion. The camera goes back to z=0 and
            // the logos, button panel and UI panel return after a 0.5 s delay. Unlike the outgoing
            // motion, these fields are not null-checked.
            _MainCamera.transform.DOLocalMove(new Vector3(0, 0, 0), 1f).SetEase(Ease.InOutCubic);

            _Logo.DOFade(1, 0.5f).SetDelay(0.5f).SetEase(Ease.Linear);
            _Logob.DOFade(0.25f, 0.5f).SetDelay(0.5f).SetEase(Ease.Linear);
            _Panel.GetComponent<CanvasGroup>().DOFade(1, 0.5f).SetDelay(0.5f).SetEase(Ease.Linear);
            // A y of 25 matches where ShowMotion leaves the UI panel.
            _UiPanel.DOAnchorPosY(25, 0.5f).SetDelay(0.5f).SetEase(Ease.OutQuart);

            // The 1 s wait covers the 0.5 s delay plus the 0.5 s fades, and the camera's 1 s move.
            yield return new WaitForSecondsRealtime(1f);
        }

        /// <summary>
        /// 開始モーション
        /// </summary>
        public Coroutine OnOpenMotion(params object[] arg)
        {
            return StartCoroutine(
                ShowMotion()
                );
        }

        /// <summary>
        /// Opening timeline, in seconds: logo and effect fade in from 1 to 2, character slides in
        /// from 1 to 3, panels fade and the UI panel rises from 2 to 3, camera settles from 3. The
        /// 3.5 s wait covers all of these.
        /// </summary>
        public IEnumerator ShowMotion()
        {
            // Set at the start, so IsShow is already true while the reveal is still animating.
            IsShow = true;
            if (_opneSound != null)
            {
                SoundManager5.Instance.PlaySystem(_opneSound);
            }

            // Random.Range with ints excludes the maximum, so 3 images give 0, 1 or 2. With an
            // empty array it returns 0 and the loop below does nothing.
            int rand = _Char.Length == 1 ? 0 : Random.Range(0, _Char.Length);

            for (int i = 0; i < _Char.Length; i++)
            {
                _Char[i].enabled = (i == rand);

                if (_Char[i].enabled)
                {
                    var rt = _Char[i].rectTransform;
                    // Resets x to -30 but keeps y, so every run slides the same 30 units to x=0.
                    rt.anchoredPosition = new Vector2(-30, rt.anchoredPosition.y);
                    rt.DOAnchorPosX(0, 2f).SetDelay(1.0f).SetEase(Ease.OutCubic);
                    // Alpha is zeroed first so DOFade runs from 0 to 1 instead of from whatever
                    // was left before.
                    _Char[i].color = new Color(1, 1, 1, 0);
                    _Char[i].DOFade(1, 1f).SetDelay(1.0f).SetEase(Ease.Linear);
                }
            }
            _FrontView.OpenMotion(1.5f, this);
            _MainCamera.transform.localPosition = new Vector3(0, 0, 200);
            _MainCamera.transform.DOLocalMove(new Vector3(0, 0, 0), 3f).SetEase(Ease.OutQuint);

            _Logo.color = new Color(1, 1, 1, 0);
            _Logo.DOFade(1, 1f).SetDelay(1.0f).SetEase(Ease.Linear);

            // DOFade changes only alpha, so the RGB stays 0 while it fades in.
            _efxImage.color = new Color(0, 0, 0, 0);
            _efxImage.DOFade(1, 1f).SetDelay(1.0f).SetEase(Ease.Linear);

            _Title_Panel.alpha = 0;
            _Title_Panel.DOFade(1, 1f).SetDelay(2.0f).SetEase(Ease.Linear);

            _Panel.GetComponent<CanvasGroup>().alpha = 0;
            _Panel.GetComponent<CanvasGroup>().DOFade(1, 1f).SetDelay(2.0f).SetEase(Ease.Linear);

            _UiPanel.anchoredPosition = new Vector2(0, 0);
            _UiPanel.DOAnchorPos(new Vector2(0, 25), 1f).SetDelay(2.0f).SetEase(Ease.OutCubic);

            yield return new WaitForSecondsRealtime(3.5f);
            // Snaps every tween on these targets to its end value, so the screen is in its final
            // state even if a tween is still running.
            _MainCamera.transform.DOComplete();
            _Logo.DOComplete();
            _efxImage.DOComplete();
            _Title_Panel.DOComplete();
            _Panel.DOComplete();
            _Panel.GetComponent<CanvasGroup>().DOComplete();
            _UiPanel.DOComplete();
        }

        public IEnumerator ShowHandoverMotion()
        {
            IsShow = true;

            // Not awaited; the camera moves from z=-100 to z=100 alongside it, and the 2 s wait
            // matches the camera tween.
            _FrontView.OpenMotion(1.5f, 0, this);
            _MainCamera.transform.localPosition = new Vector3(0, 0, -100);
            _MainCamera.transform.DOLocalMove(new Vector3(0, 0, 100), 2f).SetEase(Ease.OutQuint);

            // 余韻
            yield return new WaitForSecondsRealtime(2f);
        }

        private void StopMotion()
        {
            // KillAll stops every DOTween tween, not only this view's, before the UI panel is
            // placed at y=60.
            DOTween.KillAll();

            if (_UiPanel != null)
            {
                _UiPanel.anchoredPosition = new Vector2(0, 60);
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public override void SetInitialize(object obj)
        {
            Resolution resolution = Screen.currentResolution;
            // Builds " <os> <graphics API> <GPU>/<memory>MB <width>x<height>@<rate>Hz" from the
            // current screen mode.
            _SystemText.text = $" {SystemInfo.operatingSystem} {SystemInfo.graphicsDeviceType} {SystemInfo.graphicsDeviceName}" +
                $"/{SystemInfo.graphicsMemorySize}MB {resolution.width}x{resolution.height}@{resolution.refreshRate}Hz";

            _GameText.text = $"Version {GameDatas.Instance.gameVersion} {GameDatas.Instance.AppendVersion}";

            // Uses the soundManager member, not SoundManager5.Instance, which the motion
            // coroutines use.
            soundManager.StopAllwoBgm();
        }

        public override void DrawUpdate()
        {
        }
    }
}
