// Stand-in for the phone's native activity plugin: the silent switch and saving an image to the gallery.
using System.IO;
using UnityEngine;

public class AdMobActivity
{
	// マナーモード: 0 = sound on; the player or a test may set it.
	public static int silentSwitch = 0;

	public static int mannerMode()
	{
		return silentSwitch;
	}

	/// <summary>
	/// Writes the png into the gallery folder under the data folder; false when that fails.
	/// </summary>
	public static bool FileCopyToByte(byte[] png, string fileName)
	{
		try {
			string folder = Path.Combine(Application.persistentDataPath, "gallery");
			Directory.CreateDirectory(folder);
			File.WriteAllBytes(Path.Combine(folder, fileName), png);
		} catch (IOException) {
			return false;
		} catch (System.UnauthorizedAccessException) {
			return false;
		}
		Engine.Print("gallery: " + fileName);
		return true;
	}
}
