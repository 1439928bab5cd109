// Stand-in for the Unity engine (UnityEngine.dll): objects, components and the scene graph, only what the game calls.
// Written for this project from the game's calls; nothing in it comes from Unity.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; } = string.Empty;

		// 复制一个GameObject：新对象名为"<name>(Clone)"，带原对象各组件的副本，放在给定位置
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Unity also clones the original's child objects and accepts a component; this stub
			// copies only the components of a GameObject and fails on anything else.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component component in source.components)
			{
				if (!(component is Transform))
				{
					copy.Attach(component.Copy());
				}
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		internal override Component Copy()
		{
			MonoBehaviour copy = (MonoBehaviour)base.Copy();
			copy.awoken = false;
			copy.started = false;
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		// 场景中存活的对象，由PlayerLoop每帧驱动
		internal static readonly List<GameObject> live = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			live.Add(this);
		}

		public Transform transform { get; private set; }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			if (component is Transform replacement)
			{
				//RectTransform取代原有的Transform（在设定父对象之前添加）
				components.Remove(transform);
				transform = replacement;
			}
			return Attach(component);
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return default(T);
		}

		internal T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition { get; set; } = Vector3.zero;
		public Quaternion localRotation { get; set; } = Quaternion.Euler(0, 0, 0);
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				parentTransform?.children.Add(this);
			}
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];
	}

	public class RectTransform : Transform
	{
	}

	public class Canvas : Behaviour
	{
	}

	public class AudioSource : Behaviour
	{
		// 播放过的声音，供宿主读取
		public static readonly List<AudioSource> played = new List<AudioSource>();

		public float volume { get; set; } = 1f;

		/// <summary>
		/// Records the source for the host instead of playing a clip as Unity does.
		/// </summary>
		public void Play()
		{
			played.Add(this);
		}

		//声音只被记录，不会真的播放，所以没有需要停下的
		public void Stop()
		{
		}
	}
}
