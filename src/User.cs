/*
 * Encodes the high score for PlayerPrefs and decodes it back. EncryptScore maps s to s * 769 +
 * 10001 and then replaces each decimal digit with one character from a fixed table. DecryptScore
 * maps each character back to a digit, parses the result and reverses the arithmetic.
 */
using UnityEngine;

/// <summary>
/// The user class.
/// </summary>
public class User
{
#region public fields
	
	public static int HighScore = 0;
#endregion
	
#region public methods	
	
	public static string EncryptScore( int s )
	{
		// For s = 0 this gives "10001", so even a zero score encodes to five characters.
		string digits = ( s * 769 + 10001 ).ToString();
		
		string strEncrypt = string.Empty;
		
		for ( int i = 0 ; i < digits.Length ; ++i )
		{
			strEncrypt += EncryptDigit( digits[ i ] );
		}
		
		return strEncrypt;
	}
	
	public static int DecryptScore( string s )
	{
		string digits = string.Empty;
		
		for ( int i = 0 ; i < s.Length ; ++i )
		{
			// Characters not in the table map to an empty string, so they are dropped before
			// parsing.
			digits += DecryptDigit( s[ i ] );
		}
		
		int score = int.Parse( digits );
		
		score = ( score - 10001 ) / 769;
		
		// A decoded value of 7,700,000 or more is treated as 0.
		if ( score >= 7700000 )
		{
			score = 0;
		}
		
		return score;
	}
	
	public static string EncryptDigit( char s )
	{
		switch ( s )
		{
		case '0':
			return "R";
			
		case '1':
			return "i";
			
		case '2':
			return "D";
			
		case '3':
			return "M";
			
		case '4':
			return "*";
			
		case '5':
			return "%";
			
		case '6':
			return "g";
			
		case '7':
			return "d";
			
		case '8':
			return "b";
	
		case '9':
			return "#";
			
		default:
			return string.Empty;
		}
	}
	
	public static string DecryptDigit( char s )
	{
		switch (s)
		{
		case 'R':
			return "0";
		
		case 'i':
			return "1";
			
		case 'D':
			return "2";
			
		case 'M':
			return "3";
			
		case '*':
			return "4";
			
		case '%':
			return "5";
			
		case 'g':
			return "6";
			
		case 'd':
			return "7";
			
		case 'b':
			return "8";
	
		case '#':
			return "9";
			
		default:
			return string.Empty;
		}
	}
	
#endregion
}
