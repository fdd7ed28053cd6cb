using UnityEngine;

/// <summary>
/// A log category: the name that tags its messages, their colour and a format.
/// </summary>
public class CDebugLogset
{
	public string name;
	public string color;
	public string format;

	public CDebugLogset(string name, string color = "white", string format = "{0}")
	{
		this.name = name;
		this.color = color;
		this.format = format;
	}
}

/// <summary>
/// Categorised log: writes through Debug.Log, tagged with the category's name in its colour.
/// </summary>
public static class CDebug
{
	public static void Logx(CDebugLogset logset, string message)
	{
		Debug.Log("<color=" + logset.color + ">[" + logset.name + "]</color> " + message);
	}
}
