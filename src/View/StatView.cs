using Animations;
using NaughtyAttributes;
using TMPro;
using UnityEngine;

namespace View
{
	public class StatView : MonoBehaviour
	{
		[SerializeField] private TextMeshProUGUI textMeshProUGUI;
		[SerializeField] private LeanTweenIdKeeper leanTweenIdKeeper;

		[SerializeField] private ArrowView arrowView;
		[SerializeField] private int currentValue;
		private LTDescr valueTween;
		[SerializeField] private float animationDuration = 0.3f;

		[SerializeField] private float popScale = 1.15f;
		[SerializeField] private float popDuration = 0.12f;

		/// <summary>
		/// Equal values return early, so no arrow or pop plays. A new value cancels the running
		/// count but starts from the last rounded value shown, so counting continues from where it
		/// stopped. An equal value cancels the running count too, so the view settles on it.
		/// </summary>
		public void SetValue(int targetValue)
		{
			if (currentValue == targetValue)
			{
				leanTweenIdKeeper.Cancel();
				return;
			}

			if (targetValue > currentValue)
			{
				arrowView.EnableUp();
			}
			else
			{
				arrowView.EnableDown();
			}
			
			leanTweenIdKeeper.Cancel();

			valueTween = LeanTween.value(gameObject, currentValue, targetValue, animationDuration)
				.setEaseOutQuad()
				.setOnUpdate(OnValueUpdated)
				.setOnComplete(() =>
				{
					// Sets the exact target in case rounding on the last update fell short.
					currentValue = targetValue;
					textMeshProUGUI.text = targetValue.ToString();
				});

			leanTweenIdKeeper.Add(valueTween);

			PlayPop();
		}

		/// <summary>
		/// Rounding makes a count from 0 to 10 show whole numbers only, with steps slowed near the
		/// end by the ease-out.
		/// </summary>
		private void OnValueUpdated(float value)
		{
			currentValue = Mathf.RoundToInt(value);
			textMeshProUGUI.text = currentValue.ToString();
		}

		/// <summary>
		/// Scales to popScale, then back to one, over twice popDuration. These tweens are not held
		/// by the keeper and are never cancelled.
		/// </summary>
		private void PlayPop()
		{
			var t = textMeshProUGUI.transform;
			LeanTween.scale(t.gameObject, new Vector3(popScale, popScale, 1f), popDuration)
				.setEaseInOutQuad()
				.setOnComplete(() =>
				{
					LeanTween.scale(t.gameObject, Vector3.one, popDuration)
						.setEaseInOutQuad();
				});
		}
	}
}
