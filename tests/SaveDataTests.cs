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
}
