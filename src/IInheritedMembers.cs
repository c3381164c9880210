/*
 * Declares a source of string-keyed string settings returned as a dictionary.
 */
using System.Collections.Generic;

internal interface IInheritedMembers
{
    Dictionary<string, string> GetSettings();
}
