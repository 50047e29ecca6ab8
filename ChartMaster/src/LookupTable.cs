/*
 * Holds one static string-to-int map that stays null until assigned.
 */
using System.Collections.Generic;

internal sealed class LookupTable
{
	internal static Dictionary<string, int> IndexByName;
}
