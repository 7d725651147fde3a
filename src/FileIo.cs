/*
 * Saves and loads a list of 32-bit unsigned words in several forms: comma-separated strings in
 * PlayerPrefs (ext_save, ext_load), a byte array (getBgsSaveData, setBgsLoadData), and binary
 * files under Application.persistentDataPath, either with a header (ext_save_b, ext_load_b) or
 * without one (save, load, save2, load2). The headered forms share an eight-word header: four
 * words built from the magic string, then the sum and CRC-32 of the data from sumWithData and
 * crc32, a zero word, and the entry count. Each loader appends to the caller's list. The headered
 * loaders then recompute the sum and CRC and compare them, and the magic words, against the
 * header. A saver must be paired with the loader of the same format, because key names, paths and
 * layouts differ.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;

public static class FileIo{

    /// <summary>
    /// Reflected CRC-32 polynomial, used to build the lookup table in crc32.
    /// </summary>
    public const uint DEFAULT_POLYNOMIAL = 0xEDB88320;
    /// <summary>
    /// Starting value of the CRC register, also XORed into the final result.
    /// </summary>
    public const uint DEFAULT_SEED = 0xFFFFFFFF;
    /// <summary>
    /// Its UTF-16 bytes supply the four magic header words; only the low byte of each of its 16
    /// characters is used.
    /// </summary>
    public const string GAME_DATA_SAVE_MAGIC_NUMBER = "funghigardeningk";

	/// <summary>
	/// Writes the header and the data as two PlayerPrefs strings under fileName plus "_h" and "_d",
	/// each a comma-separated list of decimal numbers. Only EndOfStreamException and
	/// FileNotFoundException are turned into false; any other exception leaves the method.
	/// </summary>
	public static bool ext_save(string fileName, List<uint> Lists){
		bool ret = true;
		
		string fileName_header = fileName + "_h";
		string fileName_data = fileName + "_d";
		
		uint[] lists_header = new uint[8];
		
		byte[] gameData_save_magic_number = System.Text.Encoding.Unicode.GetBytes(GAME_DATA_SAVE_MAGIC_NUMBER);
		// Unicode encoding gives two bytes per character, low byte first, so bytes i*8, i*8+2,
		// i*8+4 and i*8+6 are the low bytes of characters 4i to 4i+3. For i = 1 these are
		// characters 4 to 7, with character 4 in the lowest byte.
		for(int i=0;i<4;i++){
			lists_header[i] = gameData_save_magic_number[i*8+0]
							+ ((uint)gameData_save_magic_number[i*8+2]<<8)
							+ ((uint)gameData_save_magic_number[i*8+4]<<16)
							+ ((uint)gameData_save_magic_number[i*8+6]<<24);
		}
		
		// The sum and the CRC cover only the data words, not the header.
		lists_header[4] = sumWithData(Lists);
		lists_header[5] = crc32(Lists);
		lists_header[6] = 0;
		// ext_load uses this count to decide how many data fields to parse.
		lists_header[7] = (uint)Lists.Count;
		
		try{
			string value = null;
			int i;
			int count=0;
			
			//save Header
			value = string.Empty;
			count = lists_header.Length;
			for(i=0;i<count;i++){
				value = value + lists_header[i].ToString() + ",";
			}
			// For an empty list the data string is empty, and ext_load reads the count of zero.
			value = value.TrimEnd(',');
			PlayerPrefs.SetString(fileName_header, value);
			
			//save Data
			value = string.Empty;
			count = Lists.Count;
			for(i=0;i<count;i++){
				value = value + Lists[i].ToString() + ",";
			}
			value = value.TrimEnd(',');
			PlayerPrefs.SetString(fileName_data, value);
			
		}catch(EndOfStreamException){
			ret = false;
		}catch(FileNotFoundException){
			ret = false;
		}finally{
		}
		
		
		return ret;
	}
	
	/// <summary>
	/// Builds the same header as ext_save and returns the header followed by the data as one array
	/// of 32 + 4 × Count bytes, each word in BitConverter's byte order. This is the layout
	/// setBgsLoadData reads; three entries give 44 bytes.
	/// </summary>
	public static byte[] getBgsSaveData(List<uint> Lists){
		uint[] lists_header = new uint[8];
		
		byte[] gameData_save_magic_number = System.Text.Encoding.Unicode.GetBytes(GAME_DATA_SAVE_MAGIC_NUMBER);
		for(int i=0;i<4;i++){
			lists_header[i] = gameData_save_magic_number[i*8+0]
							+ ((uint)gameData_save_magic_number[i*8+2]<<8)
							+ ((uint)gameData_save_magic_number[i*8+4]<<16)
							+ ((uint)gameData_save_magic_number[i*8+6]<<24);
		}
		
		lists_header[4] = sumWithData(Lists);
		lists_header[5] = crc32(Lists);
		lists_header[6] = 0;
		lists_header[7] = (uint)Lists.Count;
		
		ArrayList bytesL = new ArrayList();
		
		byte[] bytes = new byte[]{};
		//header
		foreach(uint val in lists_header){
			byte[] val_b = System.BitConverter.GetBytes(val);
			bytesL.AddRange(val_b);
		}
		//data
		foreach(uint val in Lists){
			byte[] val_b = System.BitConverter.GetBytes(val);
			bytesL.AddRange(val_b);
		}
		
		bytes = (byte[])bytesL.ToArray(typeof(byte));
		
		return bytes;
	}
	
	/// <summary>
	/// Reads the strings written by ext_save, fills lists_header from the first eight header
	/// fields, appends header[7] data fields to Lists, then checks the magic words, sum and CRC. A
	/// missing header, or an empty data string with a nonzero count, throws FileLoadException,
	/// which is logged together with the step reached. On any failure the method returns false, and
	/// entries added before the failure remain in Lists.
	/// </summary>
	public static bool ext_load(string fileName, List<uint> Lists){
		bool ret = true;
		
		string fileName_header = fileName + "_h";
		string fileName_data = fileName + "_d";
		
		uint[] lists_header = new uint[8];
		
		byte[] gameData_save_magic_number = System.Text.Encoding.Unicode.GetBytes(GAME_DATA_SAVE_MAGIC_NUMBER);
		
		
		string execStep = string.Empty;
		try{
			string value = null;
			int i,count;
			
			execStep = "Load Header.";
			value = PlayerPrefs.GetString(fileName_header, string.Empty);
			if( value == ""){
				throw new FileLoadException();
			}
			string[] parseString = value.Split(',');
			count = lists_header.Length;
			for(i=0;i<count;i++){
				lists_header[i] = uint.Parse(parseString[i]);
			}
			
			execStep = "Load Data.";
			value = PlayerPrefs.GetString(fileName_data, string.Empty);
			// An empty data string is accepted only when the count is zero; Split then yields one
			// empty field, and the loop never parses it.
			if( value == "" && lists_header[7] != 0){
				throw new FileLoadException();
			}
			parseString = value.Split(',');
			
			count = (int)lists_header[7];
			for(i=0;i<count;i++){
				// Entries are appended, so the caller's list must be empty.
				Lists.Add(uint.Parse(parseString[i]));
			}
			
		}catch(FileLoadException){
			DebugUtil.debugLog("Error File Load... execStep=" + execStep, DebugUtil.ENUM_UPDATE_LOG_TYPE.ULT_MODE_MAX);
			ret = false;
		}catch(EndOfStreamException){
			ret = false;
		}catch(FileNotFoundException){
			ret = false;
		}catch(System.IndexOutOfRangeException){
			// a header or data cut short
			ret = false;
		}catch(System.FormatException){
			// a field that is not a number
			ret = false;
		}
		
		// Verification runs only after a complete parse, and it covers the whole of Lists.
		if(ret == true){
			uint data_sum = sumWithData(Lists);
			uint data_crc32 = crc32(Lists);
			
			for(int i=0;i<4;i++){
				uint check = gameData_save_magic_number[i*8+0]
							+ ((uint)gameData_save_magic_number[i*8+2]<<8)
							+ ((uint)gameData_save_magic_number[i*8+4]<<16)
							+ ((uint)gameData_save_magic_number[i*8+6]<<24);
			
				// A mismatch does not stop the loop; it only leaves ret false.
				if(check != lists_header[i]){
					ret = false;
				}
			}
			if( (data_sum != lists_header[4]) || (data_crc32 != lists_header[5]) ){
				ret = false;
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Reads eight header words from bytes 0 to 31, then header[7] data words from byte 32 onward,
	/// appending them to lists. Returns false on a short array or on a magic, sum or CRC mismatch.
	/// Bytes beyond the counted words are ignored. A count of 3 needs at least 44 bytes, since the
	/// last word spans bytes 40 to 43.
	/// </summary>
	public static bool setBgsLoadData(byte[] bytes, List<uint> lists){
		uint[] lists_header = new uint[8];
		
		byte[] gameData_save_magic_number = System.Text.Encoding.Unicode.GetBytes(GAME_DATA_SAVE_MAGIC_NUMBER);
		
		for(int i=0;i<8;i++){
			// A word is read only when all four of its bytes are there.
			if(bytes.Length < i*4+4){
				return false;
			}
			lists_header[i] = getBytesToUint( bytes, i*4 );
		}
		
		uint count = lists_header[7];
		
		int start_pos = 32;
		for(int i=0;i<count;i++){
			// A false return here leaves the words already read in lists.
			if(bytes.Length < start_pos+i*4+4){
				return false;
			}
			lists.Add(getBytesToUint(bytes, start_pos+i*4));
		}
		
		
		
		uint data_sum = sumWithData(lists);
		uint data_crc32 = crc32(lists);
		
		for(int i=0;i<4;i++){
			uint check = gameData_save_magic_number[i*8+0]
						+ ((uint)gameData_save_magic_number[i*8+2]<<8)
						+ ((uint)gameData_save_magic_number[i*8+4]<<16)
						+ ((uint)gameData_save_magic_number[i*8+6]<<24);
		
			if(check != lists_header[i]){
				return false;
			}
		}
		if( (data_sum != lists_header[4]) || (data_crc32 != lists_header[5]) ){
			return false;
		}
		
		return true;
	}
	
	/// <summary>
	/// Copies four bytes from startPos and converts them with BitConverter, which matches the byte
	/// order getBgsSaveData wrote; callers check the array length first.
	/// </summary>
	private static uint getBytesToUint(byte[] bytes, int startPos){
		byte[] tempBytes = new byte[4];
		int bytePos = startPos;
		for(int i=0;i<4;i++){
			tempBytes[i] = bytes[bytePos];
			bytePos++;
		}
		return System.BitConverter.ToUInt32(tempBytes,0);
	}

	/// <summary>
	/// Checks only the header key, so a save whose data key is missing still counts as present.
	/// </summary>
	public static bool exists(string fileName){
		return PlayerPrefs.HasKey( fileName + "_h" );
	}
	
	/// <summary>
	/// Writes the eight header words and then the data words as 4-byte integers, replacing any
	/// existing file. The count word is written as zero here, because ext_load_b reads data up to
	/// the end of the file. The writer is closed in finally whether or not the writes succeed.
	/// </summary>
	public static bool ext_save_b( string fileName, List< uint > Lists )
	{
		bool ret = true;
		BinaryWriter writer = null;
		string path = Application.persistentDataPath + "/" + fileName;
		
		uint[] lists_header = new uint[8];
		
		byte[] gameData_save_magic_number = System.Text.Encoding.Unicode.GetBytes( GAME_DATA_SAVE_MAGIC_NUMBER );
		for ( int i = 0; i < 4; i++ ) {
			lists_header[ i ] = gameData_save_magic_number[ i * 8 + 0 ]
							+ ( ( uint )gameData_save_magic_number[ i * 8 + 2 ] << 8 )
							+ ( ( uint )gameData_save_magic_number[ i * 8 + 4 ] << 16 )
							+ ( ( uint )gameData_save_magic_number[ i * 8 + 6 ] << 24 );
		}
		
		lists_header[ 4 ] = sumWithData( Lists );
		lists_header[ 5 ] = crc32( Lists );
		lists_header[ 6 ] = 0;
		lists_header[ 7 ] = 0;
		
		try {
			writer = new BinaryWriter( File.Open( path, FileMode.Create ) );
			
			for (int i = 0; i < 8; i++) {
				// In the default unchecked context the cast keeps all 32 bits, and the reader's
				// cast back to uint restores the value.
				writer.Write( ( int )lists_header[i] );
			}
			
			int count = Lists.Count;
			for ( int i = 0; i < count; i++ ) {
				writer.Write( ( int )Lists[ i ] );
			}
			
		} catch ( EndOfStreamException ) {
			ret = false;
		} catch ( FileNotFoundException ) {
			ret = false;
		} finally {
			if ( writer != null ) {
				writer.Close();
				writer = null;
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Reads the eight header words, appends words until the end of the file, then checks the magic
	/// words, sum and CRC as ext_load does. A missing file, or a tail of one to three bytes, makes
	/// a read throw and the method return false; words read before that stay in Lists.
	/// </summary>
	public static bool ext_load_b( string fileName, List< uint > Lists )
	{
		bool ret = true;
		BinaryReader reader = null;
		string path = Application.persistentDataPath + "/" + fileName;
		uint[] lists_header = new uint[8];
		byte[] gameData_save_magic_number = System.Text.Encoding.Unicode.GetBytes( GAME_DATA_SAVE_MAGIC_NUMBER );
		
		int i = 0;
		
		try {
			
			reader = new BinaryReader( File.Open( path, FileMode.Open ) );
			
			for ( i = 0; i < 8; i++ ) {
				lists_header[ i ] = ( uint )reader.ReadInt32();
			}
			
			// The header's count word is not consulted here; the file size decides how many words
			// are read.
			while ( reader.BaseStream.Position < reader.BaseStream.Length ) {
				Lists.Add( ( uint )reader.ReadInt32() );
				++i;
			}
		} catch ( EndOfStreamException ) {
			ret = false;
		} catch ( FileNotFoundException ) {
			ret = false;
		} finally {
			if ( reader != null ) {
				reader.Close();
				reader = null;
			}
		}
		if (ret == true) {
			uint data_sum = sumWithData( Lists );
			uint data_crc32 = crc32( Lists );
			
			for (int j = 0; j < 4; j++) {
				uint check = gameData_save_magic_number[ j * 8 + 0 ]
							+ ( ( uint )gameData_save_magic_number[ j * 8 + 2 ] << 8 )
							+ ( ( uint )gameData_save_magic_number[ j * 8 + 4 ] << 16 )
							+ ( ( uint )gameData_save_magic_number[ j * 8 + 6 ] << 24 );
			
				if (check != lists_header[j]) {
					ret = false;
				}
			}
			if ( ( data_sum != lists_header[ 4 ] ) || ( data_crc32 != lists_header[ 5 ] ) ) {
				ret = false;
			}
		}
		
		return ret;
	}
	
    /// <summary>
    /// Builds the 256-entry table on each call, then passes each word's four bytes, in BitConverter
    /// order, through the table. The register starts at DEFAULT_SEED, and the seed is XORed out at
    /// the end, so an empty list gives 0.
    /// </summary>
    public static uint crc32(List<uint> Lists)
    {
        uint[] crcTable = new uint[256];
        uint crc = 0;
        for (uint i = 0; i < 256; i++)
        {
            crc = i;
            for (uint j = 8; j > 0; j--)
            {
                if ((crc & 1) == 1)
                {
                    crc = (crc >> 1) ^ DEFAULT_POLYNOMIAL;
                }
                else
                {
                    crc >>= 1;
                }
            }
            crcTable[i] = crc;
        }
        crc = DEFAULT_SEED;
		
		int count = Lists.Count;
		for(int i=0;i<count;i++){
			byte[] data = System.BitConverter.GetBytes(Lists[i]);
			for(int j=0;j<4;j++){
				crc = (crc >> 8) ^ crcTable[(crc & 0xFF) ^ data[j]];
			}
		}
        crcTable = null;
        return (crc ^ DEFAULT_SEED);
    }
	
	/// <summary>
	/// Uint addition wraps modulo 2^32 in the default unchecked context; for example, 0xFFFFFFFF
	/// plus 2 gives 1. An empty list gives 0.
	/// </summary>
	public static uint sumWithData(List<uint> Lists){
		uint sum = 0;
		int count = Lists.Count;
		
		for(int i=0;i<count;i++){
			sum = sum + Lists[i];
		}
		return sum;
	}
	
	/// <summary>
	/// Checks for the binary file written by ext_save_b, save or save2, not for the PlayerPrefs key
	/// that exists checks.
	/// </summary>
	public static bool exists_b(string fileName){
		string path = Application.persistentDataPath + "/" + fileName;
		if(File.Exists(path)){
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// Writes only the raw words, with no header, sum or CRC, so load can detect nothing beyond a
	/// truncated final word.
	/// </summary>
	public static bool save( string fileName, List< uint > Lists )
	{
		bool ret = true;
		BinaryWriter writer = null;
		string path = Application.persistentDataPath + "/" + fileName;
		
		try {
			writer = new BinaryWriter( File.Open( path, FileMode.Create ) );
			
			int count = Lists.Count;
			for ( int i = 0; i < count; i++ ) {
				writer.Write( ( int )Lists[ i ] );
			}
			
		} catch ( EndOfStreamException ) {
			ret = false;
		} catch ( FileNotFoundException ) {
			ret = false;
		} finally {
			if ( writer != null ) {
				writer.Close();
				writer = null;
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Appends words until the end of the file; a missing file or a partial final word returns
	/// false and keeps the words read so far.
	/// </summary>
	public static bool load( string fileName, List< uint > Lists )
	{
		bool ret = true;
		BinaryReader reader = null;
		string path = Application.persistentDataPath + "/" + fileName;
		
		int count = 0;
		
		try {
			
			reader = new BinaryReader( File.Open( path, FileMode.Open ) );
			
			while ( reader.BaseStream.Position < reader.BaseStream.Length ) {
				Lists.Add( ( uint )reader.ReadInt32() );
				++count;
			}
		} catch ( EndOfStreamException ) {
			ret = false;
		} catch ( FileNotFoundException ) {
			ret = false;
		} finally {
			if ( reader != null ) {
				reader.Close();
				reader = null;
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// The same base folder from which the other file methods build their paths.
	/// </summary>
	public static string getpath(){
		string path = Application.persistentDataPath;
		return path;
	}
	
	public static bool exists2(string fileName){
		string path = getpath() + "/" + fileName;
		if(File.Exists(path)){
			return true;
		}else{
			return false;
		}
	}
	
	/// <summary>
	/// Same file format and location as save, with the path built through getpath.
	/// </summary>
	public static bool save2( string fileName, List< uint > Lists )
	{
		bool ret = true;
		BinaryWriter writer = null;
		string path = getpath() + "/" + fileName;
		
		try {
			writer = new BinaryWriter( File.Open( path, FileMode.Create ) );
			
			int count = Lists.Count;
			for ( int i = 0; i < count; i++ ) {
				writer.Write( ( int )Lists[ i ] );
			}
			
		} catch ( EndOfStreamException ) {
			ret = false;
		} catch ( FileNotFoundException ) {
			ret = false;
		} finally {
			if ( writer != null ) {
				writer.Close();
				writer = null;
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Same behavior as load, reading the file that save2 or save writes.
	/// </summary>
	public static bool load2( string fileName, List< uint > Lists )
	{
		bool ret = true;
		BinaryReader reader = null;
		string path = getpath() + "/" + fileName;
		
		int count = 0;
		
		try {
			
			reader = new BinaryReader( File.Open( path, FileMode.Open ) );
			
			while ( reader.BaseStream.Position < reader.BaseStream.Length ) {
				Lists.Add( ( uint )reader.ReadInt32() );
				++count;
			}
		} catch ( EndOfStreamException ) {
			ret = false;
		} catch ( FileNotFoundException ) {
			ret = false;
		} finally {
			if ( reader != null ) {
				reader.Close();
				reader = null;
			}
		}
		
		return ret;
	}
}
