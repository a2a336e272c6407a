/*
 * Checks SmartTextMesh's wrapping. The assembly attribute stops parallel runs, since all tests
 * share the static scene.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SmartTextMeshTests {

	[Fact]
	public void BreaksAtSpacesIntoLinesOfAtMostTheLength() {
		GameObject dialog = new GameObject();
		dialog.AddComponent<TextMesh>();
		SmartTextMesh smart = dialog.AddComponent<SmartTextMesh>();
		smart.MaxLineLength = 10;
		// "An old owl" fills all 10 characters, and the 15-letter word overflows yet gets a line
		// of its own.
		smart.UnwrappedText = "An old owl watches extraordinarily well";
		Assert.Equal("An old owl\nwatches\nextraordinarily\nwell", dialog.GetComponent<TextMesh>().text);
	}
}
