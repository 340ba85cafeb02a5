/*
 * Pushes a CharacterStats snapshot into five stat views, each of which animates toward its new
 * value.
 */
using Character;
using NaughtyAttributes;
using UnityEngine;

namespace View
{
	public class StatBlockView : MonoBehaviour
	{
		[SerializeField] private StatView FoodText;
		[SerializeField] private StatView GoldText;
		[SerializeField] private StatView TreesText;
		[SerializeField] private StatView SuspicionText;
		[SerializeField] private StatView SpawnRateText;

		public void UpdateStats(CharacterStats characterStats)
		{
			FoodText.SetValue(characterStats.Food);
			GoldText.SetValue(characterStats.Gold);
			TreesText.SetValue(characterStats.Tree);
			SpawnRateText.SetValue(characterStats.SpawnRate);
			// Only the suspicion view is null-checked. The other four are used unchecked and must
			// be assigned.
			SuspicionText?.SetValue(characterStats.Suspicion);
		}
	}
}
