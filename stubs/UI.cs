// Stand-in for Unity's UnityEngine.UI, UnityEngine.SceneManagement and UnityEngine.EventSystems: the members that
// src/ and example/ call. Scenes are the ones the host added to Engine, in build order.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        public Color color = new Color(1, 1, 1, 1);
        public float fillAmount = 1;
    }

    public class Button : Component
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;

        public class ButtonClickedEvent
        {
            List<Action> listeners = new List<Action>();

            public void AddListener(Action call)
            {
                listeners.Add(call);
            }

            public void Invoke()
            {
                foreach (Action call in listeners.ToArray())
                {
                    call();
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        // takes effect at the end of the frame
        public static void LoadScene(string sceneName)
        {
            LoadScene(Engine.scenes.FindIndex(scene => scene.name == sceneName), sceneName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex, "#" + sceneBuildIndex);
        }

        /// <summary>
        /// Loads just as LoadScene does and returns nothing, where Unity's version returns an
        /// AsyncOperation.
        /// </summary>
        public static void LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            int index = Engine.activeScene;
            return new Scene { name = index < 0 ? "" : Engine.scenes[index].name, buildIndex = index };
        }

        static void LoadScene(int index, string asked)
        {
            if (index < 0 || index >= Engine.scenes.Count)
            {
                Debug.LogError("Scene '" + asked + "' is not in the build settings");
                return;
            }
            Engine.pendingScene = index;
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

    // the inspector's event trigger: here only its pointer-up entry, which the level scene wires
    public class EventTrigger : MonoBehaviour, IPointerUpHandler
    {
        public Action pointerUp;

        public void OnPointerUp(PointerEventData eventData)
        {
            pointerUp?.Invoke();
        }
    }
}
