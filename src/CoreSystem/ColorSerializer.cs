/*
 * Holds a color as four float fields that data-contract serialization reads and writes, and
 * converts them to and from Unity's Color. Every constructor and Set overload funnels into the
 * four-argument Set. The static presets build a new instance on each access, so changing one never
 * alters later results.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace CoreSystem
{
    [DataContract]
    [System.Serializable]
    public class ColorSerializer
    {
        [DataMember]
        public float r;
        [DataMember]
        public float g;
        [DataMember]
        public float b;
        [DataMember]
        public float a;

        /// <summary>
        /// With no arguments all four channels become 1, giving opaque white.
        /// </summary>
        public ColorSerializer()
        {
            Set (1.0f);
        }

        public ColorSerializer(float r , float g ,float b,float a)
        {
            Set (r,g,b,a);
        }

        public ColorSerializer(ColorSerializer d)
        {
            Set (d.r,d.g,d.b,d.a);
        }

        public ColorSerializer(Color d)
        {
            Set (d);
        }

        public void Set(float r,float g ,float b,float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public void Set(float a)
        {
            Set (a,a,a,a);
        }

        /// <summary>
        /// Gives gray with its own alpha: Set(0.5f, 1) yields (0.5, 0.5, 0.5, 1).
        /// </summary>
        public void Set(float c, float a)
        {
            Set (c,c,c,a);
        }

        public void Set(Color d)
        {
            Set (d.r,d.g,d.b,d.a);
        }

        public Color ToColor()
        {
            return new Color(r,g,b,a);
        }

        [IgnoreDataMember]
        public static ColorSerializer white
        {
            get
            {
                return new ColorSerializer(1,1,1,1);
            }
        }

        [IgnoreDataMember]
        public static ColorSerializer black
        {
            get
            {
                return new ColorSerializer(0,0,0,1);
            }
        }

        [IgnoreDataMember]
        public static ColorSerializer clear
        {
            get
            {
                return new ColorSerializer(0,0,0,0);
            }
        }

        [IgnoreDataMember]
        public static ColorSerializer whiteclear
        {
            get
            {
                return new ColorSerializer(1,1,1,0);
            }
        }

        /// <summary>
        /// Uses exact float comparison, so a color that went through arithmetic can compare unequal
        /// over a last-bit difference. A null d throws.
        /// </summary>
        public bool Consistent(ColorSerializer d)
        {
            return 
                r == d.r && 
                g == d.g &&
                b == d.b &&        
                a == d.a;
        }

        public static bool Consistent(Color o ,Color d)
        {
            return 
                o.r == d.r && 
                o.g == d.g &&
                o.b == d.b &&        
                o.a == d.a;
        }

        /// <summary>
        /// The explicit cast produces the same value as ToColor.
        /// </summary>
        public static explicit operator Color(ColorSerializer c)
        {
            return new Color(c.r,c.g,c.b,c.a);
        }

        public static Color ToRGB8(int r,int g,int b)
        {
            return ToRGBA8 (r,g,b,255);
        }

        /// <summary>
        /// Divides each 0–255 channel by 255 without clamping, so 128 gives about 0.502 and 510
        /// gives 2.
        /// </summary>
        public static Color ToRGBA8(int r,int g,int b,int a)
        {
            return new Color(r / 255.0f,g / 255.0f,b / 255.0f,a / 255.0f);
        }

        /// <summary>
        /// Scales to the 0–255 range but keeps fractions unrounded: a channel of 0.5 yields 127.5.
        /// </summary>
        public static float[] GetRGBA8(Color c)
        {
            float r = c.r * 255.0f;
            float g = c.g * 255.0f;
            float b = c.b * 255.0f;
            float a = c.a * 255.0f;

            return new float[4]{r,g,b,a};
        }
    }
}
