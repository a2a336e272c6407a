using UnityEngine;
using System;

/// <summary>
/// Puts a text into the TextMesh on the same object, broken at spaces into lines of at most
/// MaxLineLength characters; a longer word keeps a line of its own.
/// </summary>
public class SmartTextMesh : MonoBehaviour {

	public int MaxLineLength = 30;

	public string UnwrappedText {
		set {
			string wrapped = string.Empty;
			int lineLength = 0;
			foreach (string word in value.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
				if (lineLength > 0 && lineLength + 1 + word.Length > MaxLineLength) {
					wrapped += "\n";
					lineLength = 0;
				} else if (lineLength > 0) {
					wrapped += " ";
					lineLength++;
				}
				wrapped += word;
				lineLength += word.Length;
			}
			GetComponent<TextMesh>().text = wrapped;
		}
	}
}
