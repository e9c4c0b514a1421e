/*
 * Connects a titled text input and a submit button to three public callbacks: an edit ending, the
 * text changing, and a click that submits the current input text. Initialize resolves any
 * unassigned UI references by child name, then registers forwarding listeners. The overload that
 * takes texts calls it and then overwrites the title, placeholder, content type and button label.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace RalsaRen.CharacterMonitor
{
    public class CharacterMonitorInputFieldControl : MonoBehaviour
    {
        [SerializeField]
        private Text titleTextComponent;
        [SerializeField]
        private InputField inputFieldComponent;
        [SerializeField]
        private Button buttonComponent;
        [SerializeField]
        private Text buttonTextComponent;

        public System.Action<string> OnClickedSubmitButton;
        public System.Action<string> OnValueChangedInputField;
        public System.Action<string> OnEndEditInputField;

        public void Initialize()
        {
            // Missing references are looked up as the children "Title", "InputField", "Button" and
            // "Button/Text". If a child is absent, Find returns null and the GetComponent call
            // throws.
            if(titleTextComponent == null)
            {
                titleTextComponent = transform.Find("Title").GetComponent<Text>();
            }

            if(inputFieldComponent == null)
            {
                inputFieldComponent = transform.Find("InputField").GetComponent<InputField>();
            }

            if(buttonComponent == null)
            {
                buttonComponent = transform.Find("Button").GetComponent<Button>();
            }
            
            if(buttonTextComponent == null)
            {
                buttonTextComponent = transform.Find("Button/Text").GetComponent<Text>();
            }

            // A Text placeholder that still reads "PlaceHolder" takes the title text instead; the
            // exact type check skips subclasses of Text.
            if(inputFieldComponent.placeholder.GetType() == typeof(Text) && ((Text)inputFieldComponent.placeholder).text == "PlaceHolder")
            {
                ((Text)inputFieldComponent.placeholder).text = titleTextComponent.text;
            }

            // Callbacks are read when each event fires, so they may be assigned after Initialize.
            // Each Initialize call adds another set of listeners, so calling it twice fires every
            // callback twice.
            inputFieldComponent.onEndEdit.AddListener((content) =>
            {
                if(OnEndEditInputField != null)
                {
                    OnEndEditInputField(content);
                }
            });

            inputFieldComponent.onValueChanged.AddListener((content) =>
            {
                if(OnValueChangedInputField != null)
                {
                    OnValueChangedInputField(content);
                }
            });

            buttonComponent.onClick.AddListener(() =>
            {
                if(OnClickedSubmitButton != null)
                {
                    OnClickedSubmitButton(inputFieldComponent.text);
                }
            });

        }

        public void Initialize(string sTitleText, string sPlaceHolderText, string sButtonText, InputField.ContentType inputFieldContentType)
        {
            Initialize();

            titleTextComponent.text = sTitleText;

            if(inputFieldComponent.placeholder.GetType() == typeof(Text))
            {
                ((Text)inputFieldComponent.placeholder).text = sPlaceHolderText;
            }

            inputFieldComponent.contentType = inputFieldContentType;

            buttonTextComponent.text = sButtonText;
        }
    }
}
