/*
 * Maps each StatType to a text token from an inspector list, built into a dictionary in Awake
 * after the base singleton setup.
 */
using System.Collections.Generic;
using Actions;
using NaughtyAttributes;
using UnityEngine;
using Utils;

namespace View
{
	[System.Serializable]
	public class StatToToken
	{
		public StatType stat;
		public string token;
	}
}

namespace View.TextTemplates
{
	public class StatTemplateManager : Singleton<StatTemplateManager>
	{
		[SerializeField] private List<StatToToken> statToToken;

		private Dictionary<StatType, string> lookup;

		protected override void Awake()
		{
			base.Awake();

			lookup = new Dictionary<StatType, string>();
			foreach (var pair in statToToken)
			{
				if (pair != null)
				{
					// The indexer lets a later entry for the same stat overwrite an earlier one
					// instead of throwing. Null entries are skipped.
					lookup[pair.stat] = pair.token;
				}
			}
		}

		public string GetToken(StatType stat)
		{
			// Returns null for a stat with no entry.
			return lookup.GetValueOrDefault(stat);
		}
	}
}
