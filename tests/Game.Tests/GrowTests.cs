/*
 * Drives two growing-screen parts frame by frame without a scene: GoGauge scaling the bar object
 * named 画像, and the new-species banner's slide-in and tap test.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The growing screen's gauge and new-species banner.
public class GrowTests
{
	[Fact]
	public void GaugeFillIsTheShareOf156KeptBetweenEmptyAndFull()
	{
		new GamePlayer(Path.Combine(Path.GetTempPath(), "grow-test"));
		GameObject bar = new GameObject("画像");
		GoGauge gauge = new GameObject("gauge").AddComponent<GoGauge>();
		// 39 / 156 = 0.25; -20 clamps to 0 and 400 clamps to 1.
		gauge.nowValue = 39;
		Engine.Frame(GamePlayer.FrameTime);
		Assert.Equal(0.25f, bar.transform.localScale.x, 3);
		gauge.nowValue = -20;
		Engine.Frame(GamePlayer.FrameTime);
		Assert.Equal(0f, bar.transform.localScale.x);
		gauge.nowValue = 400;
		Engine.Frame(GamePlayer.FrameTime);
		Assert.Equal(1f, bar.transform.localScale.x);
	}

	[Fact]
	public void BannerAnswersATapOnlyOnceSlidIn()
	{
		new GamePlayer(Path.Combine(Path.GetTempPath(), "grow-test"));
		GameObject camObj = new GameObject("Main Camera");
		camObj.transform.position = GamePlayer.CameraPosition;
		Camera cam = camObj.AddComponent<Camera>();
		// The camera's position and orthographicSize 568 fix the world-to-screen mapping used to
		// aim the mouse.
		cam.orthographicSize = 568;
		EffectNewSpeciesDiscoverController banner = new EffectNewSpeciesDiscoverController();
		banner.Initialize(519f);
		Assert.Null(GameObject.Find("新種発見"));
		banner.Show();
		GameObject body = GameObject.Find("新種発見");
		Engine.Frame(0.1f);
		banner.Update();
		// After 0.1 s the banner is still sliding, so a press on it is no hit; after 0.4 s in all
		// it rests at x -80 and answers.
		Input.mousePosition = cam.WorldToScreenPoint(body.transform.position);
		Input.SetMouseButton(true);
		Assert.False(banner.IsHitButton());
		Input.SetMouseButton(false);
		Engine.Frame(0.3f);
		banner.Update();
		Assert.Equal(-80f, body.transform.position.x);
		Input.mousePosition = cam.WorldToScreenPoint(body.transform.position);
		Input.SetMouseButton(true);
		Assert.True(banner.IsHitButton());
		Input.SetMouseButton(false);
	}
}
