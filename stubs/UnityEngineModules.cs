// Stand-in for the Unity engine's UI module (UnityEngine.UI) and for the modules that src/ only names
// in `using` lines (scene management, navigation, and the ad service, which shows nothing).
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1);
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1f;
        public Color color = new Color(1, 1, 1);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent
    {
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}
