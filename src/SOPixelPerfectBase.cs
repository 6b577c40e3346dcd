/*
 * Sizes TextMesh fonts to match screen pixels. Subclasses supply the camera, the meshes and a font
 * size cap, and DoWork uses them to set each mesh's fontSize and characterSize.
 */
using UnityEngine;

public abstract class SOPixelPerfectBase : SOPixelPerfectAbstract
{
	public abstract Camera GetCamera();

	public abstract int GetMaxFontSize();

	public abstract TextMesh[] GetTextMeshes();

	public void DoWork()
	{
		Camera camera = GetCamera();
		TextMesh[] textMeshes = GetTextMeshes();
		int maxFontSize = GetMaxFontSize();
		for (int i = 0; i < textMeshes.Length; i++)
		{
			TextMesh textMesh = textMeshes[i];
			// A SOPixelPerfectTargetFontHeight on the mesh overrides the shared default height in
			// world units.
			float fontHeight = SOPixelPerfectTextSettings.DEFAULT_FONT_HEIGHT;
			SOPixelPerfectTargetFontHeight targetFontHeight = textMesh.gameObject.GetComponent<SOPixelPerfectTargetFontHeight>();
			if (targetFontHeight != null)
			{
				fontHeight = targetFontHeight.fontHeightInUnits;
			}
			Transform meshTransform = textMesh.transform;
			Vector3 screenOrigin = camera.WorldToScreenPoint(new Vector3(0f, 0f, meshTransform.position.z));
			// This is the number of screen pixels that fontHeight world units span at the mesh's
			// depth. With an orthographic size of 5 on a 1080-pixel screen, one unit spans 108
			// pixels.
			float pixelHeight = camera.WorldToScreenPoint(new Vector3(0f, fontHeight, meshTransform.position.z)).y - screenOrigin.y;
			float scale = Mathf.Max(meshTransform.lossyScale.x, meshTransform.lossyScale.y);
			// The larger of the two scale axes is applied first, and the result is then capped at
			// maxFontSize.
			int fontSize = Mathf.RoundToInt(pixelHeight * scale);
			fontSize = ((fontSize <= maxFontSize) ? fontSize : maxFontSize);
			// characterSize falls as fontSize rises, so the world height stays fontHeight.
			// Doubling fontSize halves characterSize.
			float characterSize = fontHeight * SOPixelPerfectTextSettings.UNITS_TO_CHARACTER_SIZE / fontSize;
			textMesh.fontSize = fontSize;
			textMesh.characterSize = characterSize;
		}
	}
}
