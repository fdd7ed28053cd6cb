/*
 * Supplies opaque and fully transparent black and white as new Color values on each access.
 */
using UnityEngine;

namespace CoreSystem
{
	public class ColorDef
	{
        static public Color white{ get { return new Color(1, 1, 1, 1); }}
        static public Color black{ get { return new Color(0, 0, 0, 1); }}
        static public Color blackclear{ get { return new Color(0, 0, 0, 0); }}
        static public Color whiteclear{ get { return new Color(1, 1, 1, 0); }}
		
        /// <summary>
        /// Keeps c's RGB and replaces only alpha.
        /// </summary>
        static public Color Alpha(Color c,float a)
        {
            return new Color(c.r,c.g,c.b,a);
        }
	}
}
