/*
 * Fetches the component's Transform on first access and caches it in singleTransform. Subclasses
 * can replace the cached value through the protected setter.
 */
using UnityEngine;

public class SOPixelPerfectAbstract : MonoBehaviour
{
	private Transform _singleTransform;

	public Transform singleTransform
	{
		get
		{
			if (_singleTransform == null)
			{
				_singleTransform = transform;
			}
			return _singleTransform;
		}
		protected set
		{
			_singleTransform = value;
		}
	}
}
