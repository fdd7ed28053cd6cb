using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CoreSystem.RootManager
{
	/// <summary>
	/// The game's start, on the root object: the node table and the moves between its nodes. Made
	/// in a scene that is no node's (the root scene), it boots into the first node; made in a node's
	/// scene played alone, it counts as that node and isStart stays false.
	/// </summary>
	public class RootManager : CoreMonoBehaviour
	{
		public static bool isStart = false;

		public static RootManager Instance;

		public NodeSystemDatas nodesystemdatas = new NodeSystemDatas();

		private NodeSystemDatas.Node _node;

		private void Awake()
		{
			Instance = this;
			GameDatas.Instance.ProcessInit();
			string scene = SceneManager.GetActiveScene().name;
			this._node = this.nodesystemdatas.nodes.Find(n => n.scene == scene);
			isStart = this._node == null;
		}

		private void Start()
		{
			if(isStart)
			{
				GoNode(this.nodesystemdatas.nodes[0].name);
			}
		}

		/** Goes on to the node that follows the present one. */
		public static void GoNode()
		{
			GoNode(Instance._node.next);
		}

		public static void GoNode(string node)
		{
			Instance._node = Instance.nodesystemdatas.nodes.Find(n => n.name == node);
			CDebug.Logx(CDEnum.ROOT, "GoNode " + node);
			SceneManager.LoadScene(Instance._node.scene);
		}
	}

	public class NodeSystemDatas
	{
		public class Node
		{
			public string name;
			public string scene;
			/** GoNode() の行き先 */
			public string next;
		}

		public GameVersions gameVersions = new GameVersions();

		public List<Node> nodes = new List<Node>();
	}

	public class GameVersions
	{
		public string optionString = string.Empty;
	}
}
