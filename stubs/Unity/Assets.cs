// Stands in for the engine's art objects: Sprite and Material (blank placeholders with a name),
// Renderer.material and Light.color.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Material(string name) { this.name = name; }
        public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out var v) ? v : default;
        public void SetTextureOffset(string propertyName, Vector2 value) => offsets[propertyName] = value;
    }

    public class Renderer : Component
    {
        Material mat;
        public Material material { get => mat ??= new Material(name + " (Instance)"); set => mat = value; }
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }
}
