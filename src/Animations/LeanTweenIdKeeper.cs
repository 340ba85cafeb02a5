/*
 * Collects LeanTween ids so a group of tweens can be cancelled, paused or resumed together. Cancel
 * also empties the list, while Pause and Resume keep the ids so the same group can be controlled
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Animations
{
    public class LeanTweenIdKeeper : MonoBehaviour
    {
        private List<int> ids = new List<int>();

        public void Add(LTDescr desc)
        {
            ids.Add(desc.id);
        }

        public void Add(int id)
        {
            ids.Add(id);
        }

        public void Cancel()
        {
            ids.ForEach(LeanTween.cancel);
            ids.Clear();
        }

        public void Pause()
        {
            ids.ForEach(LeanTween.pause);
        }

        public void Resume()
        {
            ids.ForEach(LeanTween.resume);
        }
    }
}
