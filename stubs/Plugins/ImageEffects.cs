// Stand-in for Unity's image-effect assets: ImageEffectBase and ImageEffects.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;
    Material m_Material;

    // Made from the shader when first asked for.
    protected Material material
    {
        get
        {
            if (m_Material == null) m_Material = new Material(shader);
            return m_Material;
        }
    }
}

public static class ImageEffects
{
    // Hands angle, center and radius to the distortion shader, then draws source into
    // destination with it.
    public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
    {
        material.SetFloat("_Angle", angle);
        material.SetVector("_Center", new Vector4(center.x, center.y, 0, 0));
        material.SetVector("_Radius", new Vector4(radius.x, radius.y, 0, 0));
        Graphics.Blit(source, destination, material);
    }
}
