// Stand-in for UnityEngine.UI (UGUI) widgets. Setting Toggle.isOn, Dropdown.value, Slider.value
// or InputField.text fires onValueChanged only when the value changes; Button.onClick and
// InputField.onEndEdit fire from input only (the host invokes them). Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight,
    }

    public enum HorizontalWrapMode
    {
        Wrap,
        Overflow,
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;

        protected internal override void CopyWidgetState(Component source, Func<Object, Object> map)
        {
            color = ((Graphic)source).color;
        }
    }

    [PrefabWidget]
    public class Text : Graphic
    {
        private string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        public TextAnchor alignment { get; set; } = TextAnchor.UpperLeft;

        public int fontSize { get; set; } = 14;

        public HorizontalWrapMode horizontalOverflow { get; set; }

        public bool supportRichText { get; set; } = true;

        protected internal override void CopyWidgetState(Component source, Func<Object, Object> map)
        {
            base.CopyWidgetState(source, map);
            var t = (Text)source;
            m_Text = t.m_Text;
            alignment = t.alignment;
            fontSize = t.fontSize;
            horizontalOverflow = t.horizontalOverflow;
            supportRichText = t.supportRichText;
        }
    }

    [PrefabWidget]
    public class Image : Graphic
    {
        /// <summary>
        /// Unity's Image.Type also has Sliced and Filled, and there Tiled is 2. This stub has only
        /// two members and Tiled is 1, so a type stored or compared as a number does not match
        /// Unity.
        /// </summary>
        public enum Type
        {
            Simple,
            Tiled,
        }

        public Sprite sprite { get; set; }

        private static readonly Material sDefaultMaterial = new Material();
        private Material m_Material;

        /// <summary>As UGUI: the default UI material until one is set.</summary>
        public Material material
        {
            get { return m_Material ?? sDefaultMaterial; }
            set { m_Material = value; }
        }

        public float fillAmount { get; set; } = 1f;

        public Type type { get; set; }

        public float pixelsPerUnitMultiplier { get; set; } = 1f;

        /// <summary>Sizes the RectTransform to the sprite's texture.</summary>
        public void SetNativeSize()
        {
            // UGUI sizes from the sprite's own rect, divided by the image's pixels-per-unit ratio,
            // and also sets anchorMax to anchorMin. This stub takes the whole texture's size and
            // leaves the anchors alone, which differs for a sprite cut from an atlas.
            if (sprite != null && transform is RectTransform rt)
            {
                rt.sizeDelta = new Vector2(sprite.texture.width, sprite.texture.height);
            }
        }

        protected internal override void CopyWidgetState(Component source, Func<Object, Object> map)
        {
            base.CopyWidgetState(source, map);
            var i = (Image)source;
            sprite = i.sprite;
            m_Material = i.m_Material;
            fillAmount = i.fillAmount;
            type = i.type;
            pixelsPerUnitMultiplier = i.pixelsPerUnitMultiplier;
        }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;

        protected internal override void CopyWidgetState(Component source, Func<Object, Object> map)
        {
            interactable = ((Selectable)source).interactable;
        }
    }

    [PrefabWidget]
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    [PrefabWidget]
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool m_IsOn;
        private ToggleGroup m_Group;

        public ToggleEvent onValueChanged = new ToggleEvent();

        /// <summary>
        /// As UGUI, in a group that allows no switching off: turning this on turns the others off
        /// (each firing its event) before this fires; turning the last one on off keeps it on and
        /// fires true.
        /// </summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                if (m_Group != null && m_Group.isActiveAndEnabled && isActiveAndEnabled
                    && (m_IsOn || !m_Group.AnyTogglesOn()))
                {
                    m_IsOn = true;
                    m_Group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(m_IsOn);
            }
        }

        public ToggleGroup group
        {
            get { return m_Group; }
            // UGUI's group setter also calls NotifyToggleOn when the toggle is on and active,
            // switching the group's other toggles off, and it registers only active toggles. This
            // stub just moves the toggle between the two lists, so the others stay as they were.
            set
            {
                m_Group?.m_Toggles.Remove(this);
                m_Group = value;
                m_Group?.m_Toggles.Add(this);
            }
        }

        protected internal override void CopyWidgetState(Component source, Func<Object, Object> map)
        {
            base.CopyWidgetState(source, map);
            m_IsOn = ((Toggle)source).m_IsOn;
            group = (ToggleGroup)map(((Toggle)source).m_Group);
        }
    }

    /// <summary>As UGUI's ToggleGroup with allowSwitchOff false.</summary>
    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> m_Toggles = new List<Toggle>();

        internal bool AnyTogglesOn()
        {
            return m_Toggles.Exists(t => t.isOn);
        }

        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle t in m_Toggles.ToArray())
            {
                if (t != toggle)
                {
                    t.isOn = false;
                }
            }
        }
    }

    [PrefabWidget]
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float m_Value;
        private float m_MinValue;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        /// <summary>Clamped at minValue only: there is no prefab to give a real maxValue.</summary>
        public float value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        public float minValue
        {
            get { return m_MinValue; }
            set
            {
                m_MinValue = value;
                Set(m_Value, true);
            }
        }

        private void Set(float input, bool sendCallback)
        {
            float v = Math.Max(input, m_MinValue);
            if (v == m_Value)
            {
                return;
            }
            m_Value = v;
            if (sendCallback)
            {
                onValueChanged.Invoke(v);
            }
        }

        protected internal override void CopyWidgetState(Component source, Func<Object, Object> map)
        {
            base.CopyWidgetState(source, map);
            var s = (Slider)source;
            m_Value = s.m_Value;
            m_MinValue = s.m_MinValue;
        }
    }

    [PrefabWidget]
    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData(string text)
            {
                this.text = text;
            }

            public string text { get; set; }
        }

        public class DropdownEvent : UnityEvent<int>
        {
        }

        private List<OptionData> m_Options = new List<OptionData>();
        private int m_Value;

        /// <summary>On a placeholder this is the Text of the child "Label".</summary>
        public Text captionText { get; set; }

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public List<OptionData> options
        {
            get { return m_Options; }
            set
            {
                m_Options = value;
                RefreshShownValue();
            }
        }

        /// <summary>As UGUI: ignored without options, clamped to the option range.</summary>
        public int value
        {
            get { return m_Value; }
            set { Set(value, true); }
        }

        public void SetValueWithoutNotify(int input)
        {
            Set(input, false);
        }

        private void Set(int input, bool sendCallback)
        {
            if (input == m_Value || m_Options.Count == 0)
            {
                return;
            }
            m_Value = Math.Clamp(input, 0, m_Options.Count - 1);
            RefreshShownValue();
            if (sendCallback)
            {
                onValueChanged.Invoke(m_Value);
            }
        }

        public void RefreshShownValue()
        {
            if (captionText != null)
            {
                captionText.text = m_Options.Count > 0 ? m_Options[Math.Clamp(m_Value, 0, m_Options.Count - 1)].text : "";
            }
        }

        public void AddOptions(List<string> options)
        {
            foreach (string s in options)
            {
                m_Options.Add(new OptionData(s));
            }
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        protected internal override void OnCreatedOnPlaceholder()
        {
            captionText = transform.Find("Label").GetComponent<Text>();
        }

        protected internal override void CopyWidgetState(Component source, Func<Object, Object> map)
        {
            base.CopyWidgetState(source, map);
            var d = (Dropdown)source;
            m_Options = new List<OptionData>();
            foreach (OptionData o in d.m_Options)
            {
                m_Options.Add(new OptionData(o.text));
            }
            m_Value = d.m_Value;
            captionText = (Text)map(d.captionText);
        }
    }

    [PrefabWidget]
    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        public class SubmitEvent : UnityEvent<string>
        {
        }

        private string m_Text = "";

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "";
                if (m_Text == v)
                {
                    return;
                }
                m_Text = v;
                onValueChanged.Invoke(v);
            }
        }

        // No focus here, so there is nothing to leave.
        public void DeactivateInputField()
        {
        }

        protected internal override void CopyWidgetState(Component source, Func<Object, Object> map)
        {
            base.CopyWidgetState(source, map);
            m_Text = ((InputField)source).m_Text;
        }
    }

    [PrefabWidget]
    public class ScrollRect : MonoBehaviour
    {
        /// <summary>On a placeholder this is the child "Viewport/Content".</summary>
        public RectTransform content { get; set; }

        protected internal override void OnCreatedOnPlaceholder()
        {
            content = (RectTransform)transform.Find("Viewport/Content");
        }

        protected internal override void CopyWidgetState(Component source, Func<Object, Object> map)
        {
            content = (RectTransform)map(((ScrollRect)source).content);
        }
    }

    /// <summary>
    /// UGUI's VerticalLayoutGroup positions and sizes its children. This stub lays nothing out, so
    /// children keep whatever positions were set on them.
    /// </summary>
    [PrefabWidget]
    public class VerticalLayoutGroup : MonoBehaviour
    {
    }
}
