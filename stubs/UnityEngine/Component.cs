// Stand-in for Unity's Component (engine stand-in).
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }

		public Transform transform { get { return owner.transform; } }

		/// <summary>Every object answers with a renderer here (sprites have one in the game); it is added on first use.</summary>
		public Renderer renderer
		{
			get { return owner.GetComponent<Renderer>() ?? (Renderer)owner.AddComponent(typeof(Renderer)); }
		}

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public T GetComponent<T>() { return owner.GetComponent<T>(); }

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }

		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { owner.BroadcastMessage(methodName, parameter, options); }
	}
}
