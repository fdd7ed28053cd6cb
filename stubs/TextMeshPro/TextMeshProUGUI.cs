// Stand-in for TextMeshPro's UI text: the text it holds, shown in the screen dump.
namespace TMPro
{
	public class TextMeshProUGUI : UnityEngine.UI.Graphic
	{
		public string text = string.Empty;
		internal override string Describe() { return "Text \"" + this.text + "\""; }
	}
}
