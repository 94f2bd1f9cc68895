/*
 * Holds static joystick flags and keyboard skill keys. DetectJoyStick judges the pad type only
 * from the first name Unity reports.
 */
using UnityEngine;

/// <summary>
/// 主角玩法的控制，摇杆
/// </summary>
public class GameInputCtrl : MonoBehaviour
{
    public static bool UsingJoystick;
    public static bool XboxJoystickOK;
    public static bool PSJoystickOK; //Xbox手柄 和 ps手柄 只能有其中一种

    protected void DetectJoyStick() {
        var names = Input.GetJoystickNames();
        if (names.Length > 0)
        {
            // UsingJoystick is set only while neither pad flag is set yet, and nothing here sets
            // it back to false.
            if (!XboxJoystickOK && !PSJoystickOK)
            {
                UsingJoystick = true;
                Debug.Log("============ Joystick" + names[0] + " ============");
            }

            // Any first name that contains "ps" in lower case counts as PlayStation; every other
            // name counts as Xbox.
            if (names[0].ToLower().Contains("playstation") || names[0].ToLower().Contains("ps"))
            {
                XboxJoystickOK = false;
                PSJoystickOK = true;
            }
            else
            {
                XboxJoystickOK = true;
                PSJoystickOK = false;
            }

        }
    }

    protected void Start() {
    }

    protected void Update() {
    }

    public static KeyCode KeyboardSkill0 = KeyCode.D;
    public static KeyCode KeyboardSkill1 = KeyCode.F;

}
