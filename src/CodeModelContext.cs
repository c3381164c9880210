/*
 * Declares a code model parent that returns its member elements as a list.
 */
using System.Collections.Generic;

internal interface CodeModelContext
{
    List<CodeModelElement> GetMembers();
}
