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

	/**
	 * 6つの語 (id1 id2 id3 pass1 pass2 pass3) から作る.
	 */
	public static StructBgsUidAndPassword create( string[] i_Parts ) {
		StructBgsUidAndPassword	uidAndPw	= new StructBgsUidAndPassword();
		// Fewer than six entries throw IndexOutOfRangeException before anything is returned; extra
		// entries are ignored, and no entry is checked or trimmed.
		uidAndPw.id1	= i_Parts[0];
		uidAndPw.id2	= i_Parts[1];
		uidAndPw.id3	= i_Parts[2];
		uidAndPw.pass1	= i_Parts[3];
		uidAndPw.pass2	= i_Parts[4];
		uidAndPw.pass3	= i_Parts[5];
		return	uidAndPw;
	}
}
