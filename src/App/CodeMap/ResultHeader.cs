/*
 * A search result group for SearchResultItem entries, built from a project item and a directory.
 */
namespace App.CodeMap
{
   internal sealed class ResultHeader : SearchResultGroup<SearchResultItem>
   {
      public ResultHeader(EnvDTE.ProjectItem pi, string dir) : base(pi, dir)
      {
      }
   }
}
