using CoreSystem.SoundManager;
using CoreSystem.UIComponent;

namespace CoreSystem
{
	/** A screen's view: what its control shows and moves. */
	public abstract class ViewBase : CoreMonoBehaviour
	{
		[SetComponent("./CoreSystem/FrontView")]
		protected FrontView _FrontView;

		public bool IsShow;

		protected SoundManager5 soundManager { get { return SoundManager5.Instance; } }

		public abstract void SetInitialize(object obj);

		public abstract void DrawUpdate();
	}
}
