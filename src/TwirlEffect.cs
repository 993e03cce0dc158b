/*
 * Twirls the camera image by passing the base class material, angle, center and radius to
 * ImageEffects.RenderDistortion each time the camera renders, including in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Displacement/Twirl")]
public class TwirlEffect : ImageEffectBase  {
	public Vector2 radius = new Vector2(0.3F,0.3F);
	public float angle = 50;
	public Vector2 center = new Vector2 (0.5F, 0.5F);

	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
	}
}
