/*
 * Cycles a text's font through a list each time Enter is pressed, wrapping to the first font after
 * the last and logging the new font's name.
 */
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace DefaultNamespace
{
    public class FontSwitcher: MonoBehaviour
    {
        [SerializeField] private TMP_Text text;
        [SerializeField] private TMP_FontAsset[] fonts;

        private int index = 0;

        private void Update()
        {
            if (Keyboard.current.enterKey.wasPressedThisFrame)
            {
                NextFont();
            }
        }

        private void NextFont()
        {
            if (fonts.Length == 0)
            {
                return;
            }

            // The index starts at 0 but steps before the font is set, so the first press shows
            // fonts[1], or fonts[0] when there is only one font.
            index = (index + 1) % fonts.Length;
            text.font = fonts[index];
            
            Debug.Log($"Font changed: {fonts[index].name}");
        }
    }
}
