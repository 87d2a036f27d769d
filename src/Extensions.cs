/*
 * GameObject shorthands for TextMesh and SpriteRenderer, plus AdjustFontSize. AdjustFontSize
 * raises a text mesh's characterSize in steps of a tenth of its starting size until the text no
 * longer fits its parent's renderer bounds in the chosen directions, then steps back once.
 */
using UnityEngine;

public static class Extensions {

	public static TextMesh TextMesh(this GameObject go){
		return go.GetComponent<TextMesh>();
	}

	public static SpriteRenderer SpriteRenderer(this GameObject go){
		return go.GetComponent<SpriteRenderer>();
	}

	// povecava slova dok tekst staje u dugme (roditelj)
	public static void AdjustFontSize(this TextMesh textMesh, bool width, bool height){
		Transform dugme = textMesh.transform.parent;
		Bounds granica = dugme.renderer.bounds;
		float korak = textMesh.characterSize * 0.1f;
		while(staje(textMesh.renderer.bounds, granica, width, height)){
			textMesh.characterSize += korak;
		}
		// Text that overflows from the start ends one step smaller than it began.
		textMesh.characterSize -= korak;
	}

	static bool staje(Bounds tekst, Bounds granica, bool width, bool height){
		return (!width || tekst.size.x <= granica.size.x) && (!height || tekst.size.y <= granica.size.y);
	}
}
