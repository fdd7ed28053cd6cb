namespace CoreSystem
{
	/// <summary>
	/// Where a field's object lies: "this" is the same GameObject, "./Name" the root object Name
	/// (and a path below it), any other path the child at that path. CoreMonoBehaviour.SetComponents
	/// fills the field from it.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Field)]
	public class SetComponentAttribute : System.Attribute
	{
		public string path;

		public SetComponentAttribute(string path)
		{
			this.path = path;
		}
	}
}
