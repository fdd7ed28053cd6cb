using System.Collections.Generic;
using System.IO;

namespace CoreSystem
{
	/// <summary>
	/// The game's texts by sheet and key, from TextResource.txt: a line a text, sheet, key and text
	/// split by tabs.
	/// </summary>
	public static class TextResource
	{
		private static Dictionary<string, string> _texts;

		public static string Get(string sheet, string key)
		{
			if(_texts == null)
			{
				_texts = new Dictionary<string, string>();
				var reader = new StreamReader(typeof(TextResource).Assembly.GetManifestResourceStream("TextResource.txt"));
				for(string line; (line = reader.ReadLine()) != null;)
				{
					string[] cells = line.Split('\t');
					_texts[cells[0] + "/" + cells[1]] = cells[2];
				}
			}
			return _texts.TryGetValue(sheet + "/" + key, out string text) ? text : key;
		}
	}
}
