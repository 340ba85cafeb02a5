/*
 * Plays a troop move between grid cells. It refreshes the source cell's view, takes the troop view
 * shown there, gives it the shared sound source and winter flag, and animates it to the target's
 * world position. When that ends, or at once if there is no troop view, both cells' views are
 * refreshed. Start caches GridManager, so Move needs Start to have run.
 */
using Audio;
using Map.Locations.Grid;
using NaughtyAttributes;
using UnityEngine;
using Utils;

namespace View
{
	public class MoveAnimationManager : Singleton<MoveAnimationManager>
	{
		[SerializeField] private AudioSource soundSource;
		[SerializeField] private float moveDuration;
		private Map.Locations.Grid.Locations.Grid.GridManager gridManager;

		private bool isWinter;

		public void SetWinter(bool isWinter)
		{
			this.isWinter = isWinter;
		}

		void Start()
		{
			gridManager = Map.Locations.Grid.Locations.Grid.GridManager.Instance;
		}

		public void Move(GridCell from, GridCell to)
		{
			from?.View?.Refresh();
			// to is used unchecked here, so it must not be null.
			Vector3 to_vector3 = gridManager.GridToWorld(to.gridPos);
			var troopView = from?.View?.CurrentView?.CurrentTroop;
			if (troopView)
			{
				troopView.SetAudioSource(soundSource, isWinter);
				troopView.StartAnimation(to_vector3, moveDuration, () => { OnEndMove(from, to); });
			}
			else
			{
				print("troop is null");
				OnEndMove(from, to);
			}
		}

		private void OnEndMove(GridCell from, GridCell to)
		{
			if (from != null)
			{
				from.View?.Refresh();
			}

			if (to != null)
			{
				to.View?.Refresh();
			}

			if (from != null)
			{
				from.View?.CurrentView?.CurrentTroop?.ClearAudioSource();
			}
		}
	}
}
