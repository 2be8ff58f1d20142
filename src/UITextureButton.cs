using UnityEngine;

/// <summary>
/// Very simple script that swaps the target texture's image when the button is hovered or pressed.
/// Attach it to a button and assign the UITexture that shows its image.
/// </summary>

[AddComponentMenu("NGUI/JALVOVEX/UI/Texture Button")]
[ExecuteInEditMode]
public class UITextureButton : MonoBehaviour
{
	public UITexture target;
	public Texture disabledTexture;
	public Texture normalTexture;
	public Texture hoverTexture;
	public Texture pressedTexture;
	public Material sample;

	void Start()
	{
		if (target == null) {
			return;
		}
		if (target.material == null) {
			if (sample == null) {
				target.material = new Material (Shader.Find ("Mobile/Transparent/Vertex Color"));
			} else {
				// Copying the material keeps this button's texture swaps off the sample and off
				// other widgets that share it.
				target.material = new Material (sample);
			}
		}
		target.material.mainTexture = normalTexture;
	}
	
	void OnHover (bool isOver)
	{
		if (target != null) {
			target.material.mainTexture = isOver ? hoverTexture : normalTexture;
		}
	}
	
	void OnPress (bool pressed)
	{
		if (target != null) {
			// Release always shows normalTexture, even while the pointer still hovers.
			target.material.mainTexture = pressed ? pressedTexture : normalTexture;
        }
    }
}
