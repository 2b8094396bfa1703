// Stand-in for the Unity engine (UnityEngine), which is not rebuilt: only the members the game's
// scripts and the start in example/ call. Assets load as blank placeholders named after the asset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine {
	public class Object {
		public string name;

		public static T Instantiate<T>(T original) where T : Object {
			var copies = new Dictionary<Object, Object>();
			Copy(original is Component component ? component.gameObject : original as GameObject, copies);
			foreach (Object copy in copies.Values) {
				Relink(copy, copies);
			}
			return (T)copies[original];
		}

		static void Copy(GameObject original, Dictionary<Object, Object> copies) {
			copies[original] = (Object)original.MemberwiseClone();
			foreach (Component component in original.components) {
				copies[component] = (Object)component.MemberwiseClone();
			}
			foreach (Transform child in original.transform) {
				Copy(child.gameObject, copies);
			}
		}

		// Points the copy's references to the original's parts at their copies, lists included.
		static void Relink(Object copy, Dictionary<Object, Object> copies) {
			for (Type type = copy.GetType(); type != typeof(object); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue(copy);
					if (value is Object reference && copies.ContainsKey(reference)) {
						field.SetValue(copy, copies[reference]);
					} else if (value is IList list && field.FieldType.IsGenericType) {
						IList relinked = (IList)Activator.CreateInstance(field.FieldType);
						foreach (object item in list) {
							relinked.Add(item is Object element && copies.ContainsKey(element) ? copies[element] : item);
						}
						field.SetValue(copy, relinked);
					}
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component {
		// Runs the routine through at once, with the routines it yields.
		public Coroutine StartCoroutine(IEnumerator routine) {
			// Unity resumes a routine only on later frames; this loop runs it to the end at once,
			// skipping yielded values that are not IEnumerator.
			while (routine.MoveNext()) {
				if (routine.Current is IEnumerator nested) {
					StartCoroutine(nested);
				}
			}
			return new Coroutine();
		}
	}

	public class Coroutine { }

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject() : this("GameObject") { }
		public GameObject(string name) {
			this.name = name;
			// A new GameObject here gets a RectTransform; in Unity it gets a plain Transform.
			AddComponent<RectTransform>();
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { name = name, gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
	}

	public class Transform : Component, IEnumerable {
		public Vector3 localScale = Vector3.one;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent;
		List<Transform> children = new List<Transform>();

		public void SetParent(Transform newParent) {
			if (parent != null) {
				parent.children.Remove(this);
			}
			parent = newParent;
			if (newParent != null) {
				newParent.children.Add(this);
			}
		}

		public IEnumerator GetEnumerator() { return children.GetEnumerator(); }
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition;
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public override string ToString() { return string.Format("({0}, {1})", x, y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public override string ToString() { return string.Format("({0}, {1}, {2})", x, y, z); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Mathf {
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("ERROR " + message); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class WWWForm {
		List<string> fields = new List<string>();

		public void AddField(string fieldName, string value) {
			fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value ?? ""));
		}
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
	}

	public class Texture : Object { }
	public class Texture2D : Texture {
		/// <summary>
		/// Width and height are ignored; Unity's constructor allocates a texture of that size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}
	public class Material : Object { }
	public class AudioClip : Object { }

	public class Sprite : Object {
		/// <summary>
		/// Only the texture's name is kept; Unity builds the sprite from the given region and
		/// pivot.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture.name }; }
	}

	public class Camera : MonoBehaviour {
		// Draws nothing: there is no renderer here.
		public void Render() { }
	}

	public class AudioSource : MonoBehaviour {
		public AudioClip clip;
		public List<string> played = new List<string>();
		public void Play() { played.Add(clip.name); }
		public void PlayOneShot(AudioClip clip) { played.Add(clip.name); }
	}

	public static class Resources {
		/// <summary>
		/// Any path gives a new object named after it; Unity returns null when no asset exists at
		/// the path.
		/// </summary>
		public static T Load<T>(string path) where T : Object, new() { return new T { name = path }; }
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		static Scene activeScene;
		public static Scene GetActiveScene() { return activeScene; }
		/// <summary>
		/// Only the name is recorded; Unity loads the scene, and completes the load only after the
		/// current frame.
		/// </summary>
		public static void LoadScene(string sceneName) { activeScene.name = sceneName; }
	}
}
