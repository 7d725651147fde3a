/**
 * バックアップ(BGS)のIDとパスワード. それぞれ3つに分けて表示・入力する.
 */
public class StructBgsUidAndPassword
{
	public string	id1;
	public string	id2;
	public string	id3;
	public string	pass1;
	public string	pass2;
	public string	pass3;
}
