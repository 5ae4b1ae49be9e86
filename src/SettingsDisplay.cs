using UnityEngine;
using UnityEngine.UI;

public class SettingsDisplay : MonoBehaviour
{
    
    /// <summary>
    /// Static, so every SettingsDisplay instance shares one stored text.
    /// </summary>
    public static string input = "";

    TouchScreenKeyboard keyboard;


    public void getFields()
    {
        keyboard = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default);
        if (keyboard != null) {
            input = keyboard.text;
        }
    }




}
