// Replaces the image-effect helpers of Unity's standard assets (ImageEffectBase, ImageEffects), which aren't here.
using UnityEngine;

/// <summary>
/// Unlike Unity's, it never disables itself over an unsupported shader.
/// </summary>
public class ImageEffectBase : MonoBehaviour {
	public Shader shader;
	Material effectMaterial;
	public Material material {
		get {
			if (effectMaterial == null) effectMaterial = new Material (shader);
			return effectMaterial;
		}
	}
}

public static class ImageEffects {
	public static void RenderDistortion (Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius) {
		material.SetFloat ("_Angle", angle);
		material.SetVector ("_Center", center);
		material.SetVector ("_Radius", radius);
		Graphics.Blit (source, destination, material);
	}
}
