/*
 * Defines shared, read-only log categories as static CDebugLogset objects. Each is built from a
 * label and, for most, a color given as a hex RGBA string or a color name; CHAR passes only the
 * label.
 */
using UnityEngine;

public class CDEnum
{
	//EN
	public static readonly CDebugLogset LOG = new CDebugLogset("LOG","#808080ff");
	public static readonly CDebugLogset UNIT = new CDebugLogset("UNIT","#ffffffff");
	public static readonly CDebugLogset DATA = new CDebugLogset("DATA","#ffffffff");
	public static readonly CDebugLogset MOD = new CDebugLogset("MOD","#ff00ffff");
	public static readonly CDebugLogset ADV = new CDebugLogset("ADV","#ffff00ff");
	public static readonly CDebugLogset CORE = new CDebugLogset("CORE","#ffff00ff");
	public static readonly CDebugLogset ROOT = new CDebugLogset("ROOT","#ffff00ff");
	public static readonly CDebugLogset GAME = new CDebugLogset("GAME","#ffff00ff");
	public static readonly CDebugLogset SCENE = new CDebugLogset("SCENE","#808080");
	public static readonly CDebugLogset CHAR = new CDebugLogset("CHAR");
	public static readonly CDebugLogset VALUE = new CDebugLogset("VALUE","white");
	/// <summary>
	/// VALUE1 to VALUE3 reuse the VALUE label and add a composite format string that takes two,
	/// three and four arguments.
	/// </summary>
	public static readonly CDebugLogset VALUE1 = new CDebugLogset("VALUE","white","{0} = {1}");
	public static readonly CDebugLogset VALUE2 = new CDebugLogset("VALUE","white","{0} = {1}:{2}");
	public static readonly CDebugLogset VALUE3 = new CDebugLogset("VALUE","white","{0} = {1}:{2}:{3}");

}
