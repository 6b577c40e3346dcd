// Stand-in for Adventure Creator's cameras (MainCamera, GameCamera2D): the main camera follows the game camera it is attached to.
using UnityEngine;

namespace AC
{
    public enum MoveMethod { Linear }

    /// <summary>A game camera the main camera can attach to; its position is where the main camera goes.</summary>
    public class GameCamera2D : MonoBehaviour
    {
    }

    public class MainCamera : MonoBehaviour
    {
        public GameCamera2D attachedCamera;
        Camera cameraComponent;

        /// <summary>The Unity Camera: the one set here, else the one on this object.</summary>
        public Camera Camera
        {
            get { return cameraComponent != null ? cameraComponent : GetComponent<Camera>(); }
            set { cameraComponent = value; }
        }

        /// <summary>Attaches to the camera. (timeCurve is an AnimationCurve in AC; the stand-in has none.)</summary>
        public void SetGameCamera(GameCamera2D newGameCamera, float transitionTime = 0f, MoveMethod moveMethod = MoveMethod.Linear, object timeCurve = null, bool retainPreviousSpeed = false, bool snapCamera2D = false)
        {
            attachedCamera = newGameCamera;
        }

        /// <summary>Moves the main camera to the attached camera's position and rotation.</summary>
        public void SnapToAttached()
        {
            if (attachedCamera != null)
            {
                transform.position = attachedCamera.transform.position;
                transform.rotation = attachedCamera.transform.rotation;
            }
        }
    }
}
