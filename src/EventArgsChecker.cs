/*
 * Tells whether a FunctionNode has the event-handler shape: exactly two tokens, an object type
 * first and a type ending in EventArgs second.
 */
using System;

internal static class EventArgsChecker
{
  public static bool IsEventArgsMethod(FunctionNode pgo)
  {
    if (pgo.GetTokens().Count != 2)
      return false;

    string result = pgo.GetTokens()[0].GetSecond();
    if (result == null)
      return false;

    if (!result.Equals("System.Object") && !result.Equals("Object") && !result.Equals("object"))
      return false;

    string arg_result = pgo.GetTokens()[1].GetSecond();
    if (arg_result == null)
      return false;

    // For example ("object", "RoutedEventArgs") passes, while ("object", "EventArgs2") fails.
    if (arg_result.EndsWith("EventArgs") == true)
      return true;

    return false;
  }
}
