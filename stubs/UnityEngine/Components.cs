// Stand-in for the Unity engine (not on these machines): sprites, sound and the UI components.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public bool flipX;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public float pitch = 1f;

        /// <summary>
        /// Plays nothing here; Unity plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = string.Empty;
        public Color color = Color.black;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    /// <summary>Keeps value between minValue and maxValue.</summary>
    public class Slider : Component
    {
        float currentValue;
        float max = 1f;

        /// <summary>
        /// Fixed at 0 with no setter; Unity's minValue can be set.
        /// </summary>
        public float minValue
        {
            get { return 0f; }
        }

        public float maxValue
        {
            get { return max; }
            set
            {
                max = value;
                this.value = currentValue;
            }
        }

        public float value
        {
            get { return currentValue; }
            set { currentValue = Mathf.Clamp(value, minValue, maxValue); }
        }
    }
}
