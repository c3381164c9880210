/*
 * Declares get and replace access to a list of highlight nodes.
 */
using System.Collections.Generic;

internal interface IEventDeclaration
{
    List<HighlightNode> GetEntries();

    void SetEntries(List<HighlightNode> entries);
}
