/*
 * Holds two shared option-name-to-case-number tables that DoCalc fills on first use.
 */
using System.Collections;

internal class OptionTables
{
	internal static Hashtable OptionIds;
	internal static Hashtable OptionLookup;
}
