/*
 * Sets up a UITexture on start, found via the field or on this object: gives it a material if it
 * lacks one, then assigns the texture and a mid-grey _Color.
 */
using UnityEngine;

[AddComponentMenu("NGUI/JALVOVEX/UI/Texture Initor")]
[ExecuteInEditMode]
public class UITextureInitor : MonoBehaviour
{
	public UITexture target;
	public Texture texture;
	public Material sampleMaterial;

	void Start()
	{
		if (target == null) {
			target = GetComponent<UITexture>();
		}
		if (target == null) {
			Debug.LogWarning ("UITexture not found.");
			return;
		}
		// An existing material is kept and edited in place; only a missing one is copied from the
		// sample or built from the shader.
		if (target.material == null) {
			if (sampleMaterial == null) {
				target.material = new Material (Shader.Find ("Mobile/Transparent/Vertex Color"));
			} else {
				target.material = new Material (sampleMaterial);
			}
		}
		target.material.mainTexture = texture;
		target.material.SetColor ("_Color", new Color (0.5f, 0.5f, 0.5f, 1.0f));
    }
}
