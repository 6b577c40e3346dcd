// PLACEHOLDER: removed once the own classes exist.
public class MoveableShadow : UnityEngine.MonoBehaviour { }
public class SOPixelPerfectTargetFontHeight : UnityEngine.MonoBehaviour { }
public class SOPixelPerfectEditor : UnityEngine.MonoBehaviour { }
public interface IDrawMe { }
namespace TORTEVIO.Filters2D { public class ColorMatrixAdjustment { } public class ColorMatrix4x5 { } }
