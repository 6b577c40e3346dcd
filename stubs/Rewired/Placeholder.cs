// PLACEHOLDER (to be replaced by the Rewired stand-in)
namespace Rewired { public class Player { } }
namespace Rewired.Integration.UnityUI { public class RewiredStandaloneInputModule : UnityEngine.EventSystems.StandaloneInputModule { } }
namespace Rewired.UI.ControlMapping { public class ControlMapper : UnityEngine.MonoBehaviour { } }
namespace Rewired.ComponentControls.Effects { public class RotateAroundAxis : UnityEngine.MonoBehaviour { } }
namespace TMPro { public class TMP_Text : UnityEngine.UI.MaskableGraphic { } }
namespace Sony.PS4.SaveData { public class Placeholder { } }
namespace Sony.PS4.SaveData.FileOps { public class FileOperationRequest { public virtual void DoFileOperations(Sony.PS4.SaveData.Mounting.MountPoint m, FileOperationResponse r) { } } public class FileOperationResponse { } }
namespace Sony.PS4.SaveData.Mounting { public class MountPoint { } }
public class BetterOutline : UnityEngine.MonoBehaviour { }
public class ToJShadow : UnityEngine.MonoBehaviour { }
public class BaseCRTEffect : UnityEngine.MonoBehaviour { protected virtual UnityEngine.RenderTexture CreateCameraTexture(UnityEngine.RenderTexture t) { return t; } protected virtual void OnCameraPostRender(UnityEngine.Texture t) { } }
namespace Sony.PS4.SaveData.FileOps { public class P2 { } }
