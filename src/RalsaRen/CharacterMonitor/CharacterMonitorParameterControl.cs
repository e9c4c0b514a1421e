/*
 * Builds one UI row for a single Animator parameter and reports user changes through callbacks
 * keyed by the parameter name. Initialize picks the widget by parameter type: a button for
 * triggers and bools, an input field for ints and floats, each with its matching handler. Handlers
 * forward the new value to OnActivatedTrigger, OnValueChangedBool, OnValueChangedInt or
 * OnValueChangedFloat, and InvokeParameter runs the same handler from code. Awake must resolve the
 * child widgets before Initialize uses them.
 */
using System;

using UnityEngine;

using UnityEngine.UI;

namespace RalsaRen.CharacterMonitor
{
    public class CharacterMonitorParameterControl : MonoBehaviour
    {
        public System.Action<string>            OnActivatedTrigger;
        public System.Action<string, bool>      OnValueChangedBool;
        public System.Action<string, int>       OnValueChangedInt;
        public System.Action<string, float>     OnValueChangedFloat;

        [SerializeField]
        private Text        titleTextComponent;
        [SerializeField]
        private Button      buttonComponent;
        [SerializeField]
        private Text        buttonTextComponent;
        [SerializeField]
        private InputField  inputFieldComponent;

        /// <summary>
        /// Set only by Initialize; ParameterValue reads and writes the backing field that matches
        /// this type.
        /// </summary>
        public AnimatorControllerParameterType   ParameterType  { get; private set; }
        public string                            ParameterName  { get; private set; }
        public object                            ParameterValue
        {
            // Returns the boxed bool, int or float for those types, and null for a trigger.
            get
            {
                switch(ParameterType)
                {
                    case AnimatorControllerParameterType.Bool:
                        return m_bParameterBool;
                    case AnimatorControllerParameterType.Int:
                        return m_nPrameterInt;
                    case AnimatorControllerParameterType.Float:
                        return m_fParameterFloat;
                    // trigger doesn't have a value.
                }
                return null;
            }
            set
            {
                // The value must be boxed as exactly the matching type: setting an int 1 on a
                // Float parameter fails the (float) unbox with InvalidCastException. Trigger
                // parameters ignore the value.
                switch(ParameterType)
                {
                    case AnimatorControllerParameterType.Bool:
                        m_bParameterBool = (bool)value;
                        break;
                    case AnimatorControllerParameterType.Int:
                        m_nPrameterInt = (int)value;
                        break;
                    case AnimatorControllerParameterType.Float:
                        m_fParameterFloat = (float)value;
                        break;
                }
            }
        }

        private bool    m_bParameterBool;
        private int     m_nPrameterInt;
        private float   m_fParameterFloat;

        private string  m_sControlPrefix = string.Empty;

        private void Awake()
        {
            // Replaces any serialized references with the children "Title", "Button",
            // "Button/Text" and "InputField". Each child must exist, or GetComponent is called on
            // null and throws.
            titleTextComponent = transform.Find("Title").GetComponent<Text>();
            buttonComponent = transform.Find("Button").GetComponent<Button>();
            buttonTextComponent = transform.Find("Button/Text").GetComponent<Text>();
            inputFieldComponent = transform.Find("InputField").GetComponent<InputField>();
        }

        /// <summary>
        /// control for each animation parameter.
        /// </summary>
        /// <param name="prefix"> maybe just animation index </param>
        /// <param name="parameterValue"></param>
        public void Initialize(string prefix, RalsaRen.CharacterMonitor.CharacterMonitor.AnimatorParameterValue parameterValue)
        {
            m_sControlPrefix    = prefix;

            ParameterName       = parameterValue.parameterName;
            ParameterType       = parameterValue.parameterType;

            // The row title joins prefix and name, e.g. prefix "2" and parameter "Speed" give "2.
            // Speed".
            titleTextComponent.text = prefix + ". " + parameterValue.parameterName;

            // Only one of the button and the input field stays active per type. Listeners are
            // added and never removed, so initializing the same row twice runs each handler twice
            // per event.
            switch(parameterValue.parameterType)
            {
                case AnimatorControllerParameterType.Trigger:
                    // activate submit button only (clicked button when trigger activated).
                    inputFieldComponent.gameObject.SetActive(false);
                    buttonComponent.gameObject.SetActive(true);

                    buttonComponent.onClick.AddListener(OnClickTriggerButton);
                    buttonTextComponent.text = "Activate Trigger";
                    break;
                case AnimatorControllerParameterType.Bool:
                    m_bParameterBool = parameterValue.boolValue;

                    inputFieldComponent.gameObject.SetActive(false);
                    buttonComponent.gameObject.SetActive(true);
                    
                    buttonComponent.onClick.AddListener(OnClickBoolButton);
                    buttonTextComponent.text = m_bParameterBool.ToString();
                    
                    break;
                case AnimatorControllerParameterType.Int:
                    m_nPrameterInt = parameterValue.intValue;

                    buttonComponent.gameObject.SetActive(false);
                    inputFieldComponent.gameObject.SetActive(true);

                    // Ints and floats report when editing ends, not on each keystroke, and the
                    // content type limits what can be typed.
                    inputFieldComponent.contentType = InputField.ContentType.IntegerNumber;
                    inputFieldComponent.onEndEdit.AddListener(OnValueChangedIntInputField);
                    break;
                case AnimatorControllerParameterType.Float:
                    m_fParameterFloat = parameterValue.floatValue;

                    buttonComponent.gameObject.SetActive(false);
                    inputFieldComponent.gameObject.SetActive(true);

                    inputFieldComponent.contentType = InputField.ContentType.DecimalNumber;
                    inputFieldComponent.onEndEdit.AddListener(OnValueChangedFloatInputField);
                    break;
            }
        }

        public void OnClickTriggerButton()
        {
            if(OnActivatedTrigger != null)
            {
                OnActivatedTrigger(ParameterName);
            }
        }

        public void OnClickBoolButton()
        {
            // Each click flips the stored bool and shows the new value on the button before
            // notifying.
            m_bParameterBool = !m_bParameterBool;

            buttonTextComponent.text = m_bParameterBool.ToString();
            if (OnValueChangedBool != null)
            {
                OnValueChangedBool(ParameterName, m_bParameterBool);
            }
        }

        public void OnValueChangedIntInputField(string changedText)
        {
            // Text that does not parse reports 0, because TryParse sets the out value to 0 on
            // failure; an empty field therefore sends 0.
            int parsedValue = 0;
            int.TryParse(changedText, out parsedValue);
            if(OnValueChangedInt != null)
            {
                OnValueChangedInt(ParameterName, parsedValue);
            }
        }

        public void OnValueChangedFloatInputField(string changedText)
        {
            float parsedValue = 0f;
            // Same rule for floats: unparsable text sends 0. float.TryParse uses the current
            // culture, so the decimal separator it accepts depends on it.
            float.TryParse(changedText, out parsedValue);
            if (OnValueChangedFloat != null)
            {
                OnValueChangedFloat(ParameterName, parsedValue);
            }
        }

        /// <summary>
        /// change parameter with UI control
        /// </summary>
        public void InvokeParameter()
        {
            // Bool rows toggle the value rather than resending it, so each call flips it. Int and
            // float rows resend whatever the input field currently holds.
            switch(ParameterType)
            {
                case AnimatorControllerParameterType.Bool:
                    OnClickBoolButton();
                    break;
                case AnimatorControllerParameterType.Float:
                    OnValueChangedFloatInputField(inputFieldComponent.text);
                    break;
                case AnimatorControllerParameterType.Int:
                    OnValueChangedIntInputField(inputFieldComponent.text);
                    break;
                case AnimatorControllerParameterType.Trigger:
                    OnClickTriggerButton();
                    break;
            }
        }
    }
}
