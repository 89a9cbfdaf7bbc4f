/*
 * Each frame, scrolls this renderer's material texture, choosing the motion by the first name
 * fragment that the material name contains.
 */
using UnityEngine;

public class T_TextureScroll : MonoBehaviour {
	private Renderer tex;

	void Start() {
		tex = GetComponent<Renderer>();
	}
	
	void Update() {
		ScrollTexture();
	}
	
	void ScrollTexture() {
		float blendX = Globals.blendShiftX;
		float blendY = Globals.blendShiftY;

		if (tex.material.name.Contains("WallBlend"))
		{
			// Wraps each shared offset only once, so 1.3 becomes 0.3 but 2.5 stays at 1.5.
			if (blendX >= 1f) { blendX -= 1f; }
			if (blendY >= 1f) { blendY -= 1f; }

			tex.material.mainTextureOffset = new Vector2(blendX, blendY);
		}
		else if (tex.material.name.Contains("WallFast"))
		{
			tex.material.mainTextureOffset = new Vector2(Time.time * 2f, 0f);
		}
		else if (tex.material.name.Contains("WallSlow"))
		{
			tex.material.mainTextureOffset = new Vector2(Time.time * .04f, 0f);
		}
	}
}
