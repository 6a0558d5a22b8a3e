// Stand-in for the Unity engine (UI): Text, Image, Button, mesh effects with a VertexHelper that holds real vertices. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return isActiveAndEnabled; }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour { }

    public class Text : Graphic { public string text = ""; }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Selectable : UIBehaviour { public bool interactable = true; }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
        public Button() { onClick.owner = this; }
    }

    /// <summary>The one call that a prefab names ("Component.Method [argument]"), made on the prefab's root.</summary>
    public class UnityEvent
    {
        internal string call;
        internal Button owner;
        /// <summary>
        /// This stub runs only the single call that a prefab set and offers no way to add listeners
        /// in code, unlike Unity's UnityEvent, whose Invoke runs every listener.
        /// </summary>
        public void Invoke()
        {
            if (call == null) return;
            string[] parts = call.Split(new[] { ' ' }, 2);
            string[] target = parts[0].Split('.');
            Component c = null;
            foreach (Component k in owner.transform.root.gameObject.components) if (k.GetType().Name == target[0]) c = k;
            MethodInfo m = Engine.Method(c.GetType(), target[1]);
            try { m.Invoke(c, parts.Length > 1 ? new object[] { parts[1] } : null); }
            catch (TargetInvocationException e) { Engine.LogException(e.InnerException); }
        }
    }

    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }

    public class VertexHelper
    {
        List<UIVertex> vertices = new List<UIVertex>();
        List<int> indices = new List<int>();
        public int currentVertCount { get { return vertices.Count; } }
        public void AddVert(UIVertex v) { vertices.Add(v); }
        public void AddTriangle(int a, int b, int c) { indices.Add(a); indices.Add(b); indices.Add(c); }
        public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = vertices[i]; }
        public void SetUIVertex(UIVertex vertex, int i) { vertices[i] = vertex; }
        /// <summary>One vertex per triangle corner.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in indices) stream.Add(vertices[i]);
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
