/// <summary>
/// Game-wide constants.
/// </summary>
public static class Const
{
	// なめこの種類の数（図鑑 1-INSECT_MAX）: 切り番 1-35 と各シーズン2種の珍しいなめこ
	public const int INSECT_MAX = 53;
}
