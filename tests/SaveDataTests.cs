/*
 * Checks the serializable wrappers for vectors, quaternions, colours and transforms. Each survives
 * a DataContractSerializer round trip, TransformSerializer copies a Transform and writes it back,
 * and the static helpers give the exact values asserted.
 */
using System.IO;
using System.Runtime.Serialization;
using CoreSystem;
using UnityEngine;
using Xunit;

public class SaveDataTests
{
	static T RoundTrip<T>(T value)
	{
		var serializer = new DataContractSerializer(typeof(T));
		var stream = new MemoryStream();
		serializer.WriteObject(stream, value);
		// The stream must be rewound after writing, or ReadObject would start reading at its end.
		stream.Position = 0;
		return (T)serializer.ReadObject(stream);
	}

	[Fact]
	public void SerializersRoundTripThroughDataContract()
	{
		Assert.True(new Vector2Serialize(1.5f, -2).Consistent(RoundTrip(new Vector2Serialize(1.5f, -2))));
		Assert.True(new Vector3Serialize(1, 2, 3).Consistent(RoundTrip(new Vector3Serialize(1, 2, 3))));
		Assert.True(new Vector4Serialize(1, 2, 3, 4).Consistent(RoundTrip(new Vector4Serialize(1, 2, 3, 4))));
		Assert.True(new QuaternionSerialize(0, 0, 0.5f, 1).Consistent(RoundTrip(new QuaternionSerialize(0, 0, 0.5f, 1))));
		Assert.True(ColorSerializer.black.Consistent(RoundTrip(ColorSerializer.black)));
		var transform = new TransformSerializer { position = new Vector3Serialize(1, 2, 3) };
		Assert.True(transform.Consistent(RoundTrip(transform)));
	}

	[Fact]
	public void TransformSerializerCopiesATransformAndSetsItBack()
	{
		var from = new GameObject("From").transform;
		from.localPosition = new Vector3(1, 2, 3);
		from.localScale = new Vector3(2, 2, 2);
		from.localEulerAngles = new Vector3(0, 90, 0);
		var saved = new TransformSerializer(from);
		// The copy constructor gives an independent position: setting 9 in the copy leaves 1 in
		// saved.
		var copy = new TransformSerializer(saved);
		copy.position.x = 9;
		Assert.Equal(1f, saved.position.x);
		var to = new GameObject("To").transform;
		// GetTransform writes the saved values onto another Transform, which then matches the
		// source; applying the altered copy breaks the match.
		saved.GetTransform(to);
		Assert.True(TransformSerializer.Consistent(from, to));
		copy.GetTransform(to);
		Assert.False(TransformSerializer.Consistent(from, to));
		Object.Destroy(from.gameObject);
		Object.Destroy(to.gameObject);
	}

	[Fact]
	public void HelpersGiveWhatTheirCodeComputes()
	{
		Assert.Equal(90f, Vector2Serialize.Angle(Vector2.zero, new Vector2(0, 1)), 3);
		var angle = Vector3Serialize.Angle(Vector3.zero, new Vector3(0, 1, 0));
		// Angle from the origin to (0, 1, 0) gives (-180, -180, -90), compared within 0.001 by
		// Near.
		Assert.Equal(new[] { -180f, -180f, -90f }, new[] { angle.x, angle.y, angle.z }, new Near());
		Assert.Equal(45f, Vector3Serialize.AngleYZ(new Vector3(1, 2, 3), Vector3.zero, new Vector3(1, 0, 1)).y, 3);
		// Length with 0.5 gives the point halfway from (2, 2, 2) to (4, 6, 8), which is (3, 4, 5).
		Assert.Equal(new Vector3(3, 4, 5), Vector3Serialize.Length(new Vector3(2, 2, 2), new Vector3(4, 6, 8), 0.5f));
		Assert.Equal(0f, Vector2Serialize.Magnitude(new Vector2(-1, 0), new Vector2(1, 0)));
		Assert.Equal(3f, Vector3Serialize.Magnitude(new Vector3(-2, 0, 0), new Vector3(2, 3, 0)));
		// GetParse splits on x, so "3.5x2" gives (3.5, 2).
		Assert.Equal(new Vector2(3.5f, 2), Vector2Serialize.GetParse("3.5x2"));
		Assert.Equal(new Vector3(1, 2.5f, -3), Vector3Serialize.GetParse("1x2.5x-3"));
		// 8-bit channels are divided by 255, so 51 becomes 0.2; GetRGBA8 multiplies back without
		// rounding, so 0.5 gives 127.5.
		Assert.Equal(new Color(1, 0, 0.2f, 1), ColorSerializer.ToRGB8(255, 0, 51));
		Assert.Equal(new Color(0, 0, 0, 0.2f), ColorSerializer.ToRGBA8(0, 0, 0, 51));
		Assert.Equal(new[] { 127.5f, 0, 255, 255 }, ColorSerializer.GetRGBA8(new Color(0.5f, 0, 1, 1)));
		Assert.False(new Vector3Serialize(1, 2, 3).Consistent(new Vector3Serialize(1, 2, 4)));
		Assert.True(ColorSerializer.Consistent(Color.blue, new Color(0, 0, 1, 1)));
		// (0,0,0,1) and (0,0,0,-1) are both the identity rotation, yet Consistent is false for
		// them.
		Assert.False(QuaternionSerialize.Consistent(new Quaternion(0, 0, 0, 1), new Quaternion(0, 0, 0, -1)));
		Assert.Equal(new Color(0.1f, 0.2f, 0.3f, 0.5f), ColorDef.Alpha(new Color(0.1f, 0.2f, 0.3f), 0.5f));
	}

	class Near : System.Collections.Generic.IEqualityComparer<float>
	{
		/// <summary>
		/// Floats within 0.001 count as equal. GetHashCode returns 0 for every value, so Equals
		/// alone decides.
		/// </summary>
		public bool Equals(float a, float b) { return System.Math.Abs(a - b) < 0.001f; }
		public int GetHashCode(float f) { return 0; }
	}
}
