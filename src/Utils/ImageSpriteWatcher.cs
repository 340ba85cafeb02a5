/*
 * Checks the sibling Image every frame, in edit mode too, and logs an error with the object, the
 * old and new sprite and a stack trace whenever the sprite differs from the last one seen.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Utils
{
	[ExecuteAlways]
	public class ImageSpriteWatcher : MonoBehaviour
	{
		private Image image;
		private Sprite last;

		void Awake()
		{
			image = GetComponent<Image>();
			last = image.sprite;
		}

		void LateUpdate()
		{
			if (image.sprite != last)
			{
				Debug.LogError(
					$"[SPRITE CHANGED]\nObject: {name}\n" +
					$"Old: {last}\n" +
					$"New: {image.sprite}\n" +
					$"Stack:\n{System.Environment.StackTrace}",
					gameObject
				);

				// Stored after logging, so each change is reported once.
				last = image.sprite;
			}
		}
	}
}
