using System.Reflection;
using UnityEngine;

namespace CoreSystem
{
	/** ゲームのコンポーネントの基底 */
	public class CoreMonoBehaviour : MonoBehaviour
	{
		/// <summary>
		/// Fills every [SetComponent] field, inherited ones too, with the GameObject, Transform or
		/// component found at its path; once per object, when its scene is made.
		/// </summary>
		public void SetComponents()
		{
			for(var type = this.GetType(); type != typeof(CoreMonoBehaviour); type = type.BaseType)
			{
				foreach(var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					var attribute = field.GetCustomAttribute<SetComponentAttribute>();
					GameObject target = attribute != null ? this.FindPath(attribute.path) : null;
					if(target != null)
					{
						field.SetValue(this, field.FieldType == typeof(GameObject) ? target : (object)target.GetComponent(field.FieldType));
					}
				}
			}
		}

		private GameObject FindPath(string path)
		{
			if(path == "this")
			{
				return this.gameObject;
			}
			if(path.StartsWith("./"))
			{
				return GameObject.Find(path.Substring(2));
			}
			Transform child = this.transform.Find(path);
			return child != null ? child.gameObject : null;
		}
	}
}
