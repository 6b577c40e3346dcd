using UnityEngine;

public abstract class SOPixelPerfectBase : SOPixelPerfectAbstract
{
	public abstract Camera GetCamera();

	public abstract int GetMaxFontSize();

	public abstract TextMesh[] GetTextMeshes();

	/// <summary>
	/// For each TextMesh, sets fontSize to the target height's pixel size on screen. characterSize
	/// scales the glyph back to the target world height.
	/// </summary>
	public void DoWork()
	{
		Camera camera = GetCamera();
		TextMesh[] textMeshes = GetTextMeshes();
		int maxFontSize = GetMaxFontSize();
		for (int i = 0; i < textMeshes.Length; i++)
		{
			TextMesh textMesh = textMeshes[i];
			float num = SOPixelPerfectTextSettings.DEFAULT_FONT_HEIGHT;
			SOPixelPerfectTargetFontHeight component = textMesh.gameObject.GetComponent<SOPixelPerfectTargetFontHeight>();
			if (component != null)
			{
				num = component.fontHeightInUnits;
			}
			Transform transform = textMesh.transform;
			// Both points share the mesh's depth, so only the projected vertical distance matters.
			Vector3 vector = camera.WorldToScreenPoint(new Vector3(0f, 0f, transform.position.z));
			float num2 = camera.WorldToScreenPoint(new Vector3(0f, num, transform.position.z)).y - vector.y;
			float num3 = Mathf.Max(transform.lossyScale.x, transform.lossyScale.y);
			// One unit projecting to 32 pixels at scale 1.5 gives 48. With a maximum of 40 the
			// size becomes 40.
			int num4 = Mathf.RoundToInt(num2 * num3);
			num4 = ((num4 <= maxFontSize) ? num4 : maxFontSize);
			// A smaller fontSize gets a proportionally larger characterSize, so world height stays
			// the same.
			float characterSize = num * SOPixelPerfectTextSettings.UNITS_TO_CHARACTER_SIZE / (float)num4;
			textMesh.fontSize = num4;
			textMesh.characterSize = characterSize;
		}
	}
}
