// Stand-in for the Unity engine: asset types (Sprite, Texture, Material) as blank placeholders.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public void SetColor(string name, Color value)
        {
            if (name == "_Color")
            {
                color = value;
            }
        }

        public void SetTexture(string name, Texture value)
        {
        }
    }
}
