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
    }

    // The keyboard opens at once; its text is kept once the user is done typing.
    void Update()
    {
        if (keyboard != null && keyboard.status == TouchScreenKeyboard.Status.Done) {
            input = keyboard.text;
        }
    }




}
