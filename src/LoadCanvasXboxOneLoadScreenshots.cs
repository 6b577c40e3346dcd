/*
 * A component with only an empty constructor; it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using AC;

public class LoadCanvasXboxOneLoadScreenshots : MonoBehaviour
{
	public LoadCanvasXboxOneLoadScreenshots()
	{
		
	}
	
}
