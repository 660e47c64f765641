/*
 * Turns a connected device's state into the status label shown in the UI, in Chinese and wrapped
 * in Unity rich-text color tags. GAME_PLAYING and GAME_CHECKING share the working label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MyopiaControl.Scripts
{
    public static class BluetoothUtil
    {
        public static string GetBluetoothStateLanguage(BLUETOOTH_DEVICE_STATE state)
        {
            switch (state)
            {
                case BLUETOOTH_DEVICE_STATE.CONNECTED:
                    return "<color=#1a1a1a>已连接</color>";
                case BLUETOOTH_DEVICE_STATE.PARAMING:
                    return "<color=#1a1a1a>参数设置中</color>";
                case BLUETOOTH_DEVICE_STATE.GAME_PLAYING:
                case BLUETOOTH_DEVICE_STATE.GAME_CHECKING:
                    return "<color=#19a70a>工作中</color>";
                case BLUETOOTH_DEVICE_STATE.GAME_RESULT:
                    return "<color=#1a1a1a>结算中</color>";
                case BLUETOOTH_DEVICE_STATE.GAME_PAUSE:
                    return "<color=#fe971e>暂停中</color>";
                case BLUETOOTH_DEVICE_STATE.DISCONNECTED_WHILE:
                    return "<color=#b2b2b2>已断开</color>";
                case BLUETOOTH_DEVICE_STATE.GAME_UPDATE:
                    return "<color=#fe971e>更新中</color>";
                case BLUETOOTH_DEVICE_STATE.GAME_CHOISE:
                    return "<color=#1a1a1a>训练选择中</color>";

                // States without a case, such as GAME_CHECK_ONE_FINISH, fall back to the enum name
                // as plain text with no color tag.
                default:
                    return state + "";
            }
        }
    }
}
