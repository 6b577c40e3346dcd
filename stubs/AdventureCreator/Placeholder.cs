// PLACEHOLDER (to be replaced by the AC stand-in)
namespace AC
{
    public class ActionListAsset : UnityEngine.ScriptableObject { }
    public class ActionList : UnityEngine.MonoBehaviour { }
    public class Cutscene : ActionList { }
    public class Interaction : ActionList { }
    public class Player : UnityEngine.MonoBehaviour { }
    public class Menu { }
    public class Options { }
    public class MenuElement { }
    public class Hotspot : UnityEngine.MonoBehaviour { }
    public class RememberConversation : UnityEngine.MonoBehaviour { }
    public class Action : UnityEngine.ScriptableObject { }
    public enum LoadingGame { No, InSameScene, InNewScene, JustSwitchingPlayer }
}
