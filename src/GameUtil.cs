/*
 * Formats integers with comma group separators whatever the machine's culture, so 1000 becomes
 * "1,000".
 */
using UnityEngine;
using System.Globalization;

public class GameUtil {
	public static string FormatInteger(int value){
		return value.ToString ("#,0", CultureInfo.InvariantCulture);
	}
}
