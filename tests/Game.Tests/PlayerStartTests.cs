using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The player refuses to start a scene whose components are not in the build.
public class PlayerStartTests
{
	[Fact]
	public void TitleSceneNamesWhatIsMissing()
	{
		List<string> lines = new List<string>();
		Engine.Output = lines.Add;
		GamePlayer player = new GamePlayer(Path.Combine(Path.GetTempPath(), "player-start-test"));
		player.Start();
		Assert.False(player.Running);
		Assert.Contains(lines, l => l.Contains("Scene_titleS needs components") && l.Contains("Scene_title"));
	}
}
