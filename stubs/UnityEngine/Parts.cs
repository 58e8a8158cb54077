// Stands in for the Unity engine's components and services: a plain stand-in, not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine {
    public class Transform : Component {
        internal List<Transform> children = new List<Transform> ();
        Transform parentTransform;
        /// <summary>
        /// A plain field here: moving a parent does not move its children, unlike Unity, where a
        /// child's world position follows its parent.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3 (1, 1, 1);
        public Transform parent {
            get => parentTransform;
            set {
                parentTransform?.children.Remove (this);
                parentTransform = value;
                value?.children.Add (this);
            }
        }
    }

    public class RectTransform : Transform {
        public enum Axis { Horizontal, Vertical }
        public Vector2 size, pivot;

        /// <summary>Bottom left, top left, top right, bottom right.</summary>
        public void GetWorldCorners (Vector3[] corners) {
            // Only position, pivot and size count here; Unity's corners also take rotation, scale
            // and the parents' placement into account.
            float left = position.x - pivot.x * size.x, bottom = position.y - pivot.y * size.y;
            corners[0] = new Vector3 (left, bottom);
            corners[1] = new Vector3 (left, bottom + size.y);
            corners[2] = new Vector3 (left + size.x, bottom + size.y);
            corners[3] = new Vector3 (left + size.x, bottom);
        }
        public void SetSizeWithCurrentAnchors (Axis axis, float value) {
            if (axis == Axis.Horizontal) size.x = value;
            else size.y = value;
        }
    }

    /// <summary>A blank placeholder: there is no art and no renderer.</summary>
    public class Sprite : Object { }

    public class SpriteRenderer : Behaviour {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component {
        public string text;
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Component {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true;
    }

    public class AudioSource : Behaviour {
        public float volume = 1;
        public bool mute;
        public void Play () { }
    }

    /// <summary>Draws nothing: there is no renderer.</summary>
    public static class Gizmos {
        public static Color color;
        public static void DrawLine (Vector3 from, Vector3 to) { }
    }

    public class TextAsset : Object {
        public string text { get; internal set; }
    }

    public static class Resources {
        /// <summary>The TextAsset of name.txt in the Resources folder beside the program, else null.</summary>
        public static Object Load (string path) {
            string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists (file) ? new TextAsset { name = path, text = File.ReadAllText (file) } : null;
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs {
        static Dictionary<string, string> values = new Dictionary<string, string> ();
        public static string GetString (string key, string defaultValue = "") => values.TryGetValue (key, out string v) ? v : defaultValue;
        public static void SetString (string key, string value) => values[key] = value;
        public static void DeleteAll () => values.Clear ();
    }

    /// <summary>Public fields only, as Unity serializes them; handed on to Newtonsoft.Json.</summary>
    public static class JsonUtility {
        public static string ToJson (object obj) {
            JObject json = new JObject ();
            foreach (FieldInfo field in obj.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public))
                json[field.Name] = JToken.FromObject (field.GetValue (obj) ?? JValue.CreateNull ());
            return json.ToString (Formatting.None);
        }
        public static void FromJsonOverwrite (string json, object objectToOverwrite) =>
            JsonConvert.PopulateObject (json, objectToOverwrite);
    }
}
