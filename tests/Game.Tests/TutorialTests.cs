using System.IO;
using UnityEngine;
using Xunit;

// The how-to pages: opened at the camera's height, turned by taps on the page, closed by the back button.
public class TutorialTests
{
	[Fact]
	public void PagesOpenAtTheHeightTurnAndCloseWithTheBackButton()
	{
		GamePlayer player = new GamePlayer(Path.Combine(Path.GetTempPath(), "tutorial-test"));
		player.RealTime = false;
		GameObject cam = new GameObject("Main Camera");
		cam.transform.position = GamePlayer.CameraPosition;
		cam.AddComponent<Camera>().orthographicSize = 568;
		seqToTutorial tutorial = cam.AddComponent<seqToTutorial>();
		Assert.False(player.Tap("・解説ページ"));

		tutorial.tutorial_push(1, 88f);
		player.Frame();
		Assert.True(tutorial.tutorial_active());
		Assert.Equal(88f, GameObject.Find("・解説ページ").transform.position.y);
		// Past the last page a tap leaves the last page up.
		for (int i = 0; i < 4; i++) Assert.True(player.Tap("・解説ページ"));
		Assert.True(tutorial.tutorial_active());

		Assert.True(player.Tap("・戻る／解説／有効"));
		player.Frame();
		Assert.False(tutorial.tutorial_active());
		Assert.False(GameObject.Find("・解説ページ").GetComponent<Renderer>().enabled);
		Assert.False(player.Tap("・戻る／解説／有効"));
		Assert.Empty(Engine.Errors);
	}
}
