using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Color Adjustments/Sepia Tone")]
public class SepiaToneEffect : ImageEffectBase {
	// Called by the camera to apply the image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		// All colour work happens in the material's shader; this only routes the frame through it.
		Graphics.Blit (source, destination, material);  //not doing much, you could pass the source to the shader and sample the texture from there instead
	}
}
