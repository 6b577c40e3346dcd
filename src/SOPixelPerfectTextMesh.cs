/*
 * Runs the base class's pixel-perfect font sizing on every TextMesh under this object, at Awake,
 * at Start, on the first Update or on every Update, as the flags choose. The meshes are collected
 * once and cached. The camera is chosen again on each run.
 */
using UnityEngine;

/// <summary>
/// Unity adds an SOPixelPerfectEditor whenever this component is added.
/// </summary>
[RequireComponent(typeof(SOPixelPerfectEditor))]
public class SOPixelPerfectTextMesh : SOPixelPerfectBase
{
	public bool workOnAwake;

	public bool workOnStart;

	public bool workOnUpdate;

	/// <summary>
	/// With the default flags, sizing runs exactly once, on the first Update.
	/// </summary>
	public bool workOnFirstUpdate = true;

	private bool firstUpdate = true;

	public int maxFontSizeInPixels = SOPixelPerfectTextSettings.MAX_FONT_SIZE;

	public Camera textCamera;

	private TextMesh[] _textMeshes;

	private SOPixelPerfectTargetFontHeight _sOPixelPerfectTargetFontHeight;

	public SOPixelPerfectTargetFontHeight sOPixelPerfectTargetFontHeight
	{
		get
		{
			if (_sOPixelPerfectTargetFontHeight == null)
			{
				_sOPixelPerfectTargetFontHeight = GetComponent<SOPixelPerfectTargetFontHeight>();
			}
			return _sOPixelPerfectTargetFontHeight;
		}
	}

	private void Awake()
	{
		if (workOnAwake)
		{
			DoWork();
		}
	}

	private void Start()
	{
		if (workOnStart)
		{
			DoWork();
		}
	}

	private void Update()
	{
		if (workOnUpdate || (workOnFirstUpdate && firstUpdate))
		{
			// Clearing the flag before the work means the first-update run never repeats, even if
			// workOnUpdate is turned off later.
			firstUpdate = false;
			DoWork();
		}
	}

	public override Camera GetCamera()
	{
		// The camera is chosen in this order: the assigned textCamera, then a Camera on this
		// object, then Camera.main, which is null when no camera is tagged MainCamera.
		if (textCamera != null)
		{
			return textCamera;
		}
		Camera camera = GetComponent<Camera>();
		if (camera == null)
		{
			camera = Camera.main;
		}
		return camera;
	}

	public override int GetMaxFontSize()
	{
		return maxFontSizeInPixels;
	}

	public override TextMesh[] GetTextMeshes()
	{
		if (_textMeshes == null)
		{
			// This includes this object's own TextMesh but skips inactive children. Meshes added
			// after this call are not resized.
			_textMeshes = GetComponentsInChildren<TextMesh>();
		}
		return _textMeshes;
	}
}
