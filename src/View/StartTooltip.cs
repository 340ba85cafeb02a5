/*
 * Shows an intro panel and schedules three delayed calls, each timed from the same moment. After
 * decreaseDelay every stat view counts down to zero. After markDelay the animator gets the Mark
 * trigger. After showTime the panel hides and the tooltip takes over.
 */
using System.Collections.Generic;
using Animations;
using GameLoop.Suspicion;
using NaughtyAttributes;
using UnityEngine;

namespace View
{
	public class StartTooltip : MonoBehaviour
	{
		[SerializeField] private Tooltip Tooltip;
		[SerializeField] private float showTime;
		[SerializeField] private float markDelay;
		[SerializeField] private float decreaseDelay;
		[SerializeField] private List<StatView> statView;
		[SerializeField] private GameObject root;
		[SerializeField] private LeanTweenIdKeeper leanTweenIdKeeper;
		[SerializeField] private Animator animator;
		private static readonly int MarkValue = Animator.StringToHash("Mark");

		public void ShowOnStart()
		{
			root.SetActive(true);
			// Cancels calls left from an earlier show so they cannot hide or reset this one early.
			leanTweenIdKeeper.Cancel();
			leanTweenIdKeeper.Add(LeanTween.delayedCall(gameObject, decreaseDelay, () =>
			{
				foreach (var view in statView)
				{
					view.SetValue(0);
				}
			}));
			leanTweenIdKeeper.Add(LeanTween.delayedCall(gameObject, showTime, () =>
			{
				root.SetActive(false);
				Tooltip.ShowOnStart();
			}));
			leanTweenIdKeeper.Add(LeanTween.delayedCall(gameObject, markDelay, () =>
			{
				animator.SetTrigger(MarkValue);
			}));
		}
	}
}
