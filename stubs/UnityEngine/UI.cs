// Stand-in for the engine's UI library (UnityEngine.UI): texts, images, buttons, input fields,
// sliders and scrollbars, with the events the game listens to. Nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        private float m_FadeFrom = 1, m_FadeTo = 1, m_FadeDuration;
        private double m_FadeStart;

        /// <summary>The alpha shown while a cross fade runs; the color is left as it is.</summary>
        public float shownAlpha
        {
            get
            {
                double t = m_FadeDuration <= 0 ? 1 : (Time.s_Unscaled - m_FadeStart) / m_FadeDuration;
                return t >= 1 ? m_FadeTo : m_FadeFrom + (m_FadeTo - m_FadeFrom) * (float)t;
            }
        }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            m_FadeFrom = shownAlpha;
            m_FadeTo = alpha;
            m_FadeDuration = duration;
            m_FadeStart = Time.s_Unscaled;
        }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();

        /// <summary>The Text that shows what is typed.</summary>
        public Text textComponent;
        private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set
            {
                if (m_Text == (value ?? "")) return;
                m_Text = value ?? "";
                if (textComponent != null) textComponent.text = m_Text;
                onValueChanged.Invoke(m_Text);
            }
        }
    }

    /// <summary>What Slider and Scrollbar share here: a value from 0 to 1 that reports each change.</summary>
    public abstract class ValueBar : Selectable
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        private float m_Value;

        public float value
        {
            get { return m_Value; }
            set
            {
                value = System.Math.Clamp(value, 0f, 1f);
                if (m_Value == value) return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : ValueBar { }

    public class Scrollbar : ValueBar { }
}
