/*
 * Provides serializable mirrors of Unity's Vector2, Vector3, Vector4 and Quaternion. Each has
 * public float fields marked for data contracts, constructors and Set overloads that funnel into
 * the full-argument Set, explicit casts and To methods back to the Unity type, and exact-equality
 * Consistent checks. Static presets build a new instance on every access. Vector2Serialize and
 * Vector3Serialize also carry stateless static helpers for planar angles, sign-dropping distances,
 * interpolation and parsing "x"-separated text, all working on Unity vectors directly.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace CoreSystem
{
    [DataContract]
    [System.Serializable]
    public class Vector2Serialize
    {
        [DataMember]
        public float x;
        [DataMember]
        public float y;

        public Vector2Serialize()
        {
            Set (0);
        }

        public Vector2Serialize(float x , float y)
        {
            Set (x,y);
        }

        /// <summary>
        /// Copies the values, so the new instance shares nothing with d; a null d throws.
        /// </summary>
        public Vector2Serialize(Vector2Serialize d)
        {
            Set (d.x,d.y);
        }

        public Vector2Serialize(Vector2 d)
        {
            Set (d);
        }

        public Vector2 ToVector2()
        {
            return new Vector2(x,y);
        }

        public void Set(float x,float y)
        {
            this.x = x;
            this.y = y;
        }

        public void Set(float a)
        {
            Set (a,a);
        }

        public void Set(Vector2 d)
        {
            Set (d.x , d.y);
        }

        [IgnoreDataMember]
        public static Vector2Serialize zero
        {
            get
            {
                return new Vector2Serialize(0,0);
            }
        }

        [IgnoreDataMember]
        public static Vector2Serialize one
        {
            get
            {
                return new Vector2Serialize(1,1);
            }
        }


        /// <summary>
        /// Compares each component with exact float equality; a null d throws.
        /// </summary>
        public bool Consistent(Vector2Serialize d)
        {
            return x == d.x && y == d.y;
        }

        public static bool Consistent(Vector2 o ,Vector2 d)
        {
            return o.x == d.x && o.y == d.y;
        }

        /// <summary>
        /// The cast is explicit, so code must write it out to convert from the serialized form.
        /// </summary>
        public static explicit operator Vector2(Vector2Serialize v)
        {
            return new Vector2(v.x,v.y);
        }

        /// <summary>
        /// Returns the direction from p1 to p2 in degrees, computed with Atan2 and measured from
        /// the +x axis, in the range -180 to 180. (0,0) to (0,1) gives 90, and (0,0) to (-1,0)
        /// gives 180.
        /// </summary>
        public static float Angle(Vector2 p1, Vector2 p2)
        {
            float xDiff = p2.x - p1.x;
            float yDiff = p2.y - p1.y;
            return Mathf.Atan2(yDiff, xDiff) * Mathf.Rad2Deg;
        }

        /// <summary>
        /// Splits on 'x' and parses each part with the current culture: "1.5x2" gives (1.5, 2).
        /// Fewer than two parts throws, and extra parts are ignored.
        /// </summary>
        public static Vector2 GetParse(string s)
        {
            string[] vs = s.Split('x');

            return new Vector2()
            {
                x = float.Parse(vs[0]),
                y = float.Parse(vs[1]),

            };
        }

        /// <summary>
        /// Takes absolute values of both points before measuring, so signs are dropped. From (-3,
        /// 0) to (3, 4) becomes (3, 0) to (3, 4) and returns 4, not the straight-line sqrt(52).
        /// </summary>
        public static float Magnitude(Vector2 from,Vector2 dest)
        {

            dest = GetAbs(dest);
            from = GetAbs(from);

            float sx = dest.x - from.x;
            float sy = dest.y - from.y;
            return Mathf.Sqrt(sx * sx + sy * sy);
        }

        /// <summary>
        /// Gives the component-wise absolute value that Magnitude uses.
        /// </summary>
        public static Vector2 GetAbs(Vector2 v)
        {
            return new Vector2()
            {
                x = Mathf.Abs(v.x),
                y = Mathf.Abs(v.y),
            };
        }

    }


    [DataContract]
    [System.Serializable]
    public class Vector3Serialize
    {
        [DataMember]
        public float x;
        [DataMember]
        public float y;
        [DataMember]
        public float z;

        /// <summary>
        /// Starts at the origin, unlike TransformSerializer's scale, which passes 1 explicitly.
        /// </summary>
        public Vector3Serialize()
        {
            Set (0.0f);
        }

        public Vector3Serialize(float x , float y ,float z)
        {
            Set (x,y,z);
        }

        /// <summary>
        /// Makes a deep copy of d's three values and throws if d is null. TransformSerializer
        /// relies on this to keep its copies independent.
        /// </summary>
        public Vector3Serialize(Vector3Serialize d)
        {
            Set (d.x,d.y,d.z);
        }

        public Vector3Serialize(Vector3 d)
        {
            Set (d);
        }

        public Vector3 ToVector3()
        {
            return new Vector3(x,y,z);
        }

        public void Set(float x,float y ,float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public void Set(float a)
        {
            Set (a,a,a);
        }

        public void Set(Vector3 d)
        {
            Set (d.x,d.y,d.z);
        }

        [IgnoreDataMember]
        public static Vector3Serialize zero
        {
            get {
                return new Vector3Serialize(0,0,0);
            }
        }

        [IgnoreDataMember]
        public static Vector3Serialize one
        {
            get
            {
                return new Vector3Serialize(1,1,1);
            }
        }


        public bool Consistent(Vector3Serialize d)
        {
            return 
                x == d.x && 
                y == d.y &&
                z == d.z;
        }

        public static bool Consistent(Vector3 o ,Vector3 d)
        {
            return 
                o.x == d.x && 
                o.y == d.y &&
                o.z == d.z;
        }

        public static explicit operator Vector3(Vector3Serialize v)
        {
            return new Vector3(v.x,v.y,v.z);
        }

        public static Vector3 GetAbs(Vector3 v)
        {
            return new Vector3()
            {
                x = Mathf.Abs(v.x),
                y = Mathf.Abs(v.y),
                z = Mathf.Abs(v.z),
            };
        }
        /// <summary>
        /// Drops signs the same way in 3D: (0,0,0) to (1, -2, 2) becomes (1, 2, 2) and returns 3.
        /// </summary>
        public static float Magnitude(Vector3 from,Vector3 dest)
        {

            dest = GetAbs(dest);
            from = GetAbs(from);

            float sx = dest.x - from.x;
            float sy = dest.y - from.y;
            float sz = dest.z - from.z;
            return Mathf.Sqrt(sx * sx + sy * sy + sz * sz);
        }

        /// <summary>
        /// Interpolates linearly without clamping: from (0,0,0) to (10,0,0) with pv 0.25 gives
        /// (2.5,0,0). A pv of 0 returns from, 1 returns dest, and values outside 0–1 extrapolate.
        /// </summary>
        public static Vector3 Length(Vector3 from, Vector3 dest,float pv)
        {
            return from + (dest - from) * pv;
        }

        /// <summary>
        /// Each component is the planar angle from p1 to p2 in one projection minus 180, giving
        /// -360 to 0: z uses the XY plane, x the YZ plane and y the XZ plane. With p1 at the origin
        /// and p2 at (1,0,0), the XY and XZ angles are 0. The YZ projection is (0,0), where Atan2
        /// gives 0, so every component is -180.
        /// </summary>
        public static Vector3 Angle(Vector3 p1, Vector3 p2)
        {
            return new Vector3()
            {
                z = Vector2Serialize.Angle(new Vector2(p1.x, p1.y), new Vector2(p2.x, p2.y)) - 180.0f,
                x = Vector2Serialize.Angle(new Vector2(p1.y, p1.z), new Vector2(p2.y, p2.z)) - 180.0f,

                y = Vector2Serialize.Angle(new Vector2(p1.x, p1.z), new Vector2(p2.x, p2.z)) - 180.0f,
            };
        }

        /// <summary>
        /// Replaces only r.y with the XZ-plane angle, with no 180 offset; r's x and z pass through
        /// unchanged.
        /// </summary>
        public static Vector3 AngleYZ(Vector3 r, Vector3 p1, Vector3 p2)
        {
            r.y = Vector2Serialize.Angle(new Vector2(p1.x, p1.z), new Vector2(p2.x, p2.z));
            return r;
        }

        /// <summary>
        /// Expects three 'x'-separated numbers, for example "1x2x3"; fewer parts throw and extra
        /// parts are ignored.
        /// </summary>
        public static Vector3 GetParse(string s)
        {
            string[] vs = s.Split('x');

            return new Vector3()
            {
                x = float.Parse(vs[0]),
                y = float.Parse(vs[1]),
                z = float.Parse(vs[2]),
            };
        }
    }

    [DataContract]
    [System.Serializable]
    public class Vector4Serialize
    {
        [DataMember]
        public float x;
        [DataMember]
        public float y;
        [DataMember]
        public float z;
        [DataMember]
        public float w;

        public Vector4Serialize()
        {
            Set (0);
        }

        public Vector4Serialize(float x , float y ,float z,float w)
        {
            Set (x,y,z,w);
        }

        public Vector4Serialize(Vector4Serialize d)
        {
            Set (d.x,d.y,d.z,d.w);
        }

        public Vector4Serialize(Vector4 d)
        {
            Set (d);
        }

        public Vector4 ToVector4()
        {
            return new Vector4(x,y,z,w);
        }

        public void Set(float x,float y ,float z,float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public void Set(float a)
        {
            Set (a,a,a,a);
        }

        public void Set(Vector4 d)
        {
            Set (d.x,d.y,d.z,d.w);
        }

        [IgnoreDataMember]
        public static Vector4Serialize zero
        {
            get
            {
                return new Vector4Serialize(0,0,0,0);
            }
        }

        [IgnoreDataMember]
        public static Vector4Serialize one
        {
            get
            {
                return new Vector4Serialize(1,1,1,1);
            }
        }


        public bool Consistent(Vector4Serialize d)
        {
            return 
                x == d.x && 
                y == d.y &&
                z == d.z &&        
                w == d.w;
        }

        public static bool Consistent(Vector4 o ,Vector4 d)
        {
            return 
                o.x == d.x && 
                o.y == d.y &&
                o.z == d.z &&
                o.w == d.w;
        }

        public static explicit operator Vector4(Vector4Serialize v)
        {
            return new Vector4(v.x,v.y,v.z,v.w);
        }
    }

    [DataContract]
    [System.Serializable]
    public class QuaternionSerialize
    {
        [DataMember]
        public float x;
        [DataMember]
        public float y;
        [DataMember]
        public float z;
        [DataMember]
        public float w;

        /// <summary>
        /// All four components start at 0, which differs from Quaternion.identity (0, 0, 0, 1). The
        /// one preset, (1, 1, 1, 1), is not unit length either.
        /// </summary>
        public QuaternionSerialize()
        {
            Set (0);
        }

        public QuaternionSerialize(float x , float y ,float z,float w)
        {
            Set (x,y,z,w);
        }

        public QuaternionSerialize(QuaternionSerialize d)
        {
            Set (d.x,d.y,d.z,d.w);
        }

        public QuaternionSerialize(Quaternion d)
        {
            Set (d);
        }

        /// <summary>
        /// Copies the components as stored, with no normalization.
        /// </summary>
        public Quaternion ToQuaternion()
        {
            return new Quaternion(x,y,z,w);
        }

        public void Set(float x,float y ,float z,float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public void Set(float a)
        {
            Set (a,a,a,a);
        }

        public void Set(Quaternion d)
        {
            Set (d.x,d.y,d.z,d.w);
        }

        [IgnoreDataMember]
        public static QuaternionSerialize zero
        {
            get
            {
                return new QuaternionSerialize(0,0,0,0);
            }
        }

        [IgnoreDataMember]
        public static QuaternionSerialize one 
        {
            get
            {
                return new QuaternionSerialize(1,1,1,1);
            }
        }

        public bool Consistent(QuaternionSerialize d)
        {
            return 
                x == d.x && 
                y == d.y &&
                z == d.z &&
                w == d.w;
        }

        /// <summary>
        /// Compares components for an exact match, so q and -q, which describe the same rotation,
        /// compare unequal.
        /// </summary>
        public static bool Consistent(Quaternion o ,Quaternion d)
        {
            return 
                o.x == d.x && 
                o.y == d.y &&
                o.z == d.z &&        
                o.w == d.w;
        }

        public static explicit operator Quaternion(QuaternionSerialize v)
        {
            return new Quaternion(v.x,v.y,v.z,v.w);
        }
    }
}
