/*
 * Listens for keyboard show and hide notifications on a shared notifier and, on hide, clears the
 * UI selection and deactivates the InputField on the same object. The subscriptions made in Start
 * are undone in OnDestroy.
 */
using MyopiaControl.Scripts;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(InputField))]
[DisallowMultipleComponent]
public class InputFieldExpand : MonoBehaviour
{
    InputField mInputField;
    void Start()
    {
        mInputField = GetComponent<InputField>();
        // These subscriptions are removed in OnDestroy with the same keys and handlers, so the two
        // lists must stay in step.
        PanelEventsCenter.sNotifier.Regist("SYSTEM_KEYBOARD_HIDE", OnHideKeyboard);
        PanelEventsCenter.sNotifier.Regist("SYSTEM_KEYBOARD_SHOW", OnShowKeyboard);
    }

    private void OnDestroy()
    {
        PanelEventsCenter.sNotifier.Remove("SYSTEM_KEYBOARD_HIDE", OnHideKeyboard);
        PanelEventsCenter.sNotifier.Remove("SYSTEM_KEYBOARD_SHOW", OnShowKeyboard);
    }

    private void OnHideKeyboard(ref EventArguments ea)
    {
        MyopiaControl.Scripts.Logger.Log("OnHideKeyboard" );
        // Clearing the selection first means the event system no longer treats this field as
        // selected once it is deactivated.
        EventSystem.current.SetSelectedGameObject(null);
        mInputField.DeactivateInputField();
    }

    private void OnShowKeyboard(ref EventArguments ea)
    {
        MyopiaControl.Scripts.Logger.Log("OnShowKeyboard");
    }

}
