// Stand-in for Unity's renderer: cameras, materials and textures hold their settings, and a
// blit records what it drew with. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public class RenderTexture : Texture
    {
        // What the last blit into this texture drew, and with which material.
        public Texture drawnFrom;
        public Material drawnWith;
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            dest.drawnFrom = source;
            dest.drawnWith = mat;
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> properties;

        public Material(Shader shader)
        {
            this.shader = shader;
            properties = new Dictionary<string, object>();
        }

        public Material(Material source)
        {
            shader = source.shader;
            properties = new Dictionary<string, object>(source.properties);
        }

        public Shader shader { get; set; }

        public Texture mainTexture { get { return Get<Texture>("_MainTex", null); } set { properties["_MainTex"] = value; } }

        public Vector2 mainTextureScale { get { return Get("_MainTex_Scale", new Vector2(1, 1)); } set { properties["_MainTex_Scale"] = value; } }

        T Get<T>(string propertyName, T fallback)
        {
            object value;
            return properties.TryGetValue(propertyName, out value) ? (T)value : fallback;
        }

        public void SetColor(string propertyName, Color color) { properties[propertyName] = color; }
        public Color GetColor(string propertyName) { return Get(propertyName, new Color(1, 1, 1, 1)); }
        public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
        public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
        public void SetVector(string propertyName, Vector4 vector) { properties[propertyName] = vector; }
        public Vector4 GetVector(string propertyName) { return Get(propertyName, new Vector4()); }
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public class AudioListener : Behaviour { }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 1f;

        public RenderTexture targetTexture { get; set; }

        // Renders a frame: each image effect of the camera's object, in order, gets the image
        // so far and a texture to draw into; the last one draws into targetTexture.
        public void Render()
        {
            var effects = GetComponents<MonoBehaviour>().Where(b => b.enabled && Host.Find(b, "OnRenderImage") != null).ToList();
            Texture source = new RenderTexture();
            for (int i = 0; i < effects.Count; i++)
            {
                var destination = i == effects.Count - 1 && targetTexture != null ? targetTexture : new RenderTexture();
                object result;
                Host.Send(effects[i], "OnRenderImage", new object[] { source, destination }, out result);
                source = destination;
            }
        }
    }
}
