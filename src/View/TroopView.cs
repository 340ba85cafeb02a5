using System;
using System.Collections.Generic;
using Audio;
using Map.Locations.Grid;
using Animations;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Serialization;
using Utils;

namespace View
{
	public class TroopView : MonoBehaviour
	{
		[SerializeField] private LeanTweenIdKeeper leanTweenIdKeeper;
		[SerializeField] private List<UnitAnimation> unitAnimation;
		private Action currentAction;
		private UnitAudio anyUnit;

		/// <summary>
		/// Requires at least one entry in unitAnimation, otherwise this throws.
		/// </summary>
		public void OnEnable()
		{
			anyUnit = unitAnimation[0].GetComponent<UnitAudio>();
		}

		public void SetAudioSource(AudioSource source, bool isWinter)
		{
			unitAnimation[0].GetComponent<UnitAudio>().SetAudioSource(source, isWinter);
		}

		public void ClearAudioSource()
		{
		}

		/// <summary>
		/// Ends any walk still running, then walks every unit toward target and moves the troop
		/// there over duration; at the end CancelAnimation puts it back and runs onEnd.
		/// </summary>
		public void StartAnimation(Vector3 target, float duration, Action onEnd)
		{
			CancelAnimation();
			currentAction = onEnd;
			var direction = target - transform.position;
			unitAnimation.ForEach((x) => { x.Walk(direction); });
			leanTweenIdKeeper.Add(LeanTween.move(gameObject, target, duration).setOnComplete(CancelAnimation));
		}

		/// <summary>
		/// Resets the troop to its cell origin and idles every unit. The pending action runs once
		/// and is then cleared, so repeated calls do not invoke it twice.
		/// </summary>
		public void CancelAnimation()
		{
			leanTweenIdKeeper.Cancel();
			transform.localPosition = Vector3.zero;
			unitAnimation.ForEach((x) => { x.Idle(); });
			currentAction?.Invoke();
			currentAction = null;
		}
	}
}
