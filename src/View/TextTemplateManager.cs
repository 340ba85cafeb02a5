/*
 * Replaces each {name} in a string with the text listed for that token in the inspector, loaded
 * into a dictionary in Start.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using NaughtyAttributes;
using UnityEngine;
using Utils;

namespace View
{
	public class TextTemplateManager : Singleton<TextTemplateManager>
	{
		[Serializable]
		public struct TextToken
		{
			public string token;
			public string replace;
		}

		public List<TextToken> tokens = new();
		private Dictionary<string, string> tokenDictionary = new();

		private void Start()
		{
			foreach (var val in tokens)
			{
				// Add throws on a duplicate token, which stops the load at that entry.
				tokenDictionary.Add(val.token, val.replace);
			}
		}

		public string GetModifiedString(string text)
		{
			// The lazy .*? keeps "{a} and {b}" as two matches. An unknown name gives null, which
			// Regex.Replace appends as nothing, so that placeholder vanishes.
			return Regex.Replace(text, @"\{(.*?)\}",
				match =>
				{
					var tokenName = match.Groups[1].Value;

					return tokenDictionary.GetValueOrDefault(tokenName);
				});
		}
	}
}
