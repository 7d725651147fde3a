/// <summary>
/// The shop's item table. An entry's itemIndex is its own position, which is also its itemFlag
/// index: wallpapers 1-40 at 0-39, humidifiers 40-75, heaters 80-115 and lights 120-155 (season *
/// 4 + grade), consumables 160-169, wallpapers 41-76 from 170. Prices are in the four counters.
/// </summary>
public static class GameDataTable
{
	public class tagItemData_
	{
		public int itemIndex;
		public int[] price = new int[4];
	}

	const int WALLPAPER_MAX = 76;

	public static readonly tagItemData_[] itemTable_ = prvCreateTable();

	static tagItemData_[] prvCreateTable()
	{
		tagItemData_[] table = new tagItemData_[170 + WALLPAPER_MAX - 40];
		for(int i = 0; i < table.Length; i++)
		{
			table[i] = new tagItemData_();
			table[i].itemIndex = i;
			if(i < 40 || 170 <= i)
			{
				// 壁紙: 100 を番号順に4つの通貨のどれか
				int wall = (i < 40) ? i : i - 170 + 40;
				table[i].price[wall % 4] = 100;
			}
			else if(i < 160)
			{
				// 設備: シーズンの通貨で (grade + 1) * 50 * (season + 1)、各種類の最初は持っている
				int inType = i % 40;
				if(inType < 36 && inType != 0)
				{
					table[i].price[(inType / 4) % 4] = (inType % 4 + 1) * 50 * (inType / 4 + 1);
				}
			}
			else
			{
				// 消耗品: 最初の通貨で 30
				table[i].price[0] = 30;
			}
		}
		return table;
	}
}
