/*
 * A Singleton subclass whose only member overrides IsPersistent to return true.
 */
using UnityEngine;

namespace Utils
{
	public class DontDestroyOnLoad : Singleton<DontDestroyOnLoad>
	{
		protected override bool IsPersistent => true;
	}
}
