namespace GameStructure
{
	/**
	 * ウェブビューに表示するページ.
	 */
	public class WebUrlData
	{
		public string	url;			// ページのURL
		public int[]	size;			// 表示領域
		public string	webPageName;	// ページ名
	}
}
