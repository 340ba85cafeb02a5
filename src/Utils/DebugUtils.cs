/*
 * Declares an empty class with no fields or methods.
 */
using UnityEngine;

namespace Utils
{
	public class DebugUtils
	{
	}
}
