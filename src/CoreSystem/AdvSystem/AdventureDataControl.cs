/*
 * Holds the scene's background, character, camera, UI, choice and log parts, and resets them for a
 * new run. InitProcess is called from AdventureControl.Start before the model initialises. It
 * clears every part and shows a pending background texture if one was set, otherwise black.
 */
using CoreSystem.Expander;
using UnityEngine;
using UnityEngine.UI;

namespace CoreSystem.AdvSystem
{
	/** アドベンチャーコントロール */
	public class AdventureDataControl : CoreMonoBehaviour
	{
		/** 背景ステージコントロール */
		[SetComponent("BackStageHandler")]
		public BackStageHandler BackStage;
		/** 立ち絵ステージコントロール */
		[SetComponent("CharsStageHandler")]
		public CharsStageHandler CharsStage;
		/** メインカメラコントロール */
		[SetComponent("MainCameraHandler")]
		public MainCameraHandler MainCamera;
		/** ユーザインタフェースコントロール */
		[SetComponent("UiControl")]
		public AdventureUiControl UiBase;
		/** 選択C */
		[SetComponent("SelectHandler")]
		public CanvasSelectHandler CanvasSelect;
		/** ログＨ */
		[SetComponent("CanvasLogControl3")]
		public CanvasLogControl3 AdvCanvasLogHandler;
		[SerializeField, SetComponent("Stage/RawImage")]
		private RawImage _RawImage;
		/** Ｃ＃ベースモデル */
		[SerializeField, SetComponent("AdvPlayer")]
		public AdventureDataModel avgDataModel;
		public bool standby;
		/** 背景テクスチャ */
		public static Texture2D staticBackGround = null;


		private void Awake()
		{
			CDebug.Logx(CDEnum.ADV, "AdventureDataControl.Awake");
		}
		private void Start()
		{
			// Marks the stage as starting when this object first runs.
			GameDataSaveSet.Instance.advDataControlUser.stageStatus = AdvStageStatus.start;
			CDebug.Logx(CDEnum.ADV, "AdventureDataControl.Start");
		}


		public void InitProcess()
		{
			this.BackStage.SetClear();
			this.CharsStage.SetClear();
			this.MainCamera.SetClear();
			this.UiBase.SetClear();
			this.CanvasSelect.SelectReset();
			// With a texture, the image is shown untinted and the camera clears to transparent;
			// without one, the image is hidden and the camera clears to black.
			if(staticBackGround != null)
			{
				_RawImage.enabled = true;
				_RawImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				this._RawImage.texture = staticBackGround;
				this.MainCamera.targetCamera.backgroundColor = Color.clear;
			}
			else
			{
				_RawImage.enabled = false;
				_RawImage.color = new Color(0,0,0,1.0f);
				this._RawImage.texture = null;
				this.MainCamera.targetCamera.backgroundColor = Color.black;
			}
			// Cleared so that the next InitProcess without a newly set texture falls back to
			// black.
			staticBackGround = null;
			this.UiBase.NoneWaits();
			UiBase.windowHide();
			// Window transparency comes from the model's options.
			UiBase.SetWindowAlpha(this.avgDataModel.options.windowAlpha);
		}


		private void Update()
		{
		}


		public void FillColor(Texture2D t)
		{
			// Overwrites every pixel with black and uploads the result with Apply; GetPixels needs
			// a readable texture.
			Color[] colors=t.GetPixels();

			for(int i=0; i<colors.Length; i++)
			{
				colors[i] = Color.black;
			}
			t.SetPixels(colors);
			t.Apply();
		}


		public static void OnResetControl()
		{
			// Static entry that releases the saved control locks without needing an instance.
			GameDataSaveSet.Instance.advDataControlUser.SetLockRelease();
		}
	}
}
