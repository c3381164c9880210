/*
 * Keeps the language names "CSharp" and "Basic" in one shared, writable list.
 */
using System.Collections.Generic;

internal static class SupportedLanguages
{
  public static List<string> SupportedLanguageNames = new List<string> {"CSharp", "Basic"};
}
