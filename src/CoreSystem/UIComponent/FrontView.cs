using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace CoreSystem.UIComponent
{
	/// <summary>
	/// The full-screen fade panel: opening fades it out to show the screen, closing fades it in.
	/// The forms that take an owner run on it and return its Coroutine.
	/// </summary>
	public class FrontView : CoreMonoBehaviour
	{
		[SetComponent("this")]
		private Image _image;

		public IEnumerator OpenMotion(float time)
		{
			return this.Fade(0, time, 0);
		}

		public Coroutine OpenMotion(float time, MonoBehaviour owner)
		{
			return owner.StartCoroutine(this.Fade(0, time, 0));
		}

		public Coroutine OpenMotion(float time, float delay, MonoBehaviour owner)
		{
			return owner.StartCoroutine(this.Fade(0, time, delay));
		}

		public Coroutine CloseMotion(float time, MonoBehaviour owner)
		{
			return owner.StartCoroutine(this.Fade(1, time, 0));
		}

		public Coroutine CloseMotion(float time, float delay, MonoBehaviour owner)
		{
			return owner.StartCoroutine(this.Fade(1, time, delay));
		}

		/** 即時オープン */
		public void OpenFirst()
		{
			this._image.DOComplete();
			this._image.color = ColorDef.Alpha(this._image.color, 0);
		}

		private IEnumerator Fade(float alpha, float time, float delay)
		{
			this._image.DOFade(alpha, time).SetDelay(delay).SetEase(Ease.Linear);
			yield return new WaitForSecondsRealtime(time + delay);
		}
	}
}
