// Stand-in for the Unity engine's UI (UnityEngine.UI), pointer events (UnityEngine.EventSystems)
// and scene loading (UnityEngine.SceneManagement): the members the scripts call.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Scrollbar : Behaviour
    {
        float scrollValue;
        public System.Action<float> onValueChanged;

        // Setting a new value calls the onValueChanged listeners.
        public float value
        {
            get { return scrollValue; }
            set
            {
                if (value == scrollValue)
                    return;
                scrollValue = value;
                if (onValueChanged != null)
                    onValueChanged(value);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) { Engine.Load(sceneBuildIndex); }

        public static void LoadScene(string sceneName) { Engine.Load(Engine.sceneNames.IndexOf(sceneName)); }

        public static Scene GetActiveScene() { return new Scene { name = Engine.sceneName }; }
    }
}
