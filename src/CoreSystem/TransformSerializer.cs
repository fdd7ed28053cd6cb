/*
 * Stores a transform's local position, scale and Euler rotation as three Vector3Serialize values
 * for data-contract serialization, and copies them back onto a Transform. Each constructor makes
 * its own vector instances, so a copy never shares state with its source.
 */
using System;
using System.Runtime.Serialization;
using UnityEngine;

namespace CoreSystem
{
    [DataContract]
    [System.Serializable]
    public class TransformSerializer
    {
        [DataMember]
        public Vector3Serialize position;
        [DataMember]
        public Vector3Serialize scale;
        [DataMember]
        public Vector3Serialize rotation;
        /// <summary>
        /// Scale defaults to 1 rather than 0, so applying a fresh instance leaves an object at
        /// normal size.
        /// </summary>
        public TransformSerializer()
        {
            position = new Vector3Serialize();
            scale = new Vector3Serialize(1,1,1);
            rotation = new Vector3Serialize();
        }

        public TransformSerializer(TransformSerializer d)
        {
            position = new Vector3Serialize(d.position);
            scale = new Vector3Serialize(d.scale);
            rotation = new Vector3Serialize(d.rotation);
        }

        /// <summary>
        /// Captures local values relative to the parent, with rotation as Euler angles in degrees.
        /// </summary>
        public TransformSerializer(Transform d)
        {
            position = new Vector3Serialize(d.localPosition);
            scale = new Vector3Serialize(d.localScale);
            rotation = new Vector3Serialize(d.localEulerAngles);
        }

        /// <summary>
        /// Writes the stored values into d and reads nothing from it.
        /// </summary>
        public void GetTransform(Transform d)
        {
            d.localPosition = new Vector3(position.x,position.y,position.z);
            d.localScale = new Vector3(scale.x,scale.y,scale.z);
            d.localEulerAngles = new Vector3(rotation.x,rotation.y,rotation.z);
        }

        public bool Consistent(TransformSerializer d)
        {
            return 
                position.Consistent(d.position) &&
                scale.Consistent(d.scale) &&
                rotation.Consistent(d.rotation);
        }

        /// <summary>
        /// Compares the live local values of two transforms with exact float equality and returns
        /// false at the first difference.
        /// </summary>
        public static bool Consistent(Transform o ,Transform d)
        {
            return 
                o.localPosition.x == d.localPosition.x && 
                o.localPosition.y == d.localPosition.y &&
                o.localPosition.z == d.localPosition.z &&        
                o.localScale.x == d.localScale.x &&        
                o.localScale.y == d.localScale.y &&        
                o.localScale.z == d.localScale.z &&        
                o.localEulerAngles.x == d.localEulerAngles.x &&        
                o.localEulerAngles.y == d.localEulerAngles.y &&
                o.localEulerAngles.z == d.localEulerAngles.z;
        }
    }
}
