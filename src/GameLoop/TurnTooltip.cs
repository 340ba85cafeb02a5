/*
 * Writes the turn hint into one text label from serialized strings. ShowKill fills killText's
 * format placeholder with the count, which MoveManager passes negated, and Clear empties the
 * label.
 */
using TMPro;
using UnityEngine;

namespace GameLoop
{
    public class TurnTooltip : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI text;

        [SerializeField] private string barrierText;
        [SerializeField] private string killText;
        [SerializeField] private string moveText;
        public void ShowBarrier()
        {
            SetText(barrierText);
        }
        
        public void ShowKill(int count)
        {
            SetText(string.Format(killText, count));
        }
        
        public void ShowMove()
        {
            SetText(moveText);
        }
        
        public void  SetText(string desc)
        {
            text.text = desc;
        }
        
        public void Clear()
        {
            text.text = "";
        }
    }
}
