/*
 * Tests the outlining side of the code flow lines and the line layer's block-kind map. Regions go
 * into a list kept in the buffer's properties, and an OutliningTagger built on the same buffer
 * reports them as collapsible tags for whichever snapshot it is asked about. The tests check that
 * regions follow inserts, give no tag once their text is deleted, and map back to an older
 * snapshot. Block trees come from a BufferMethodTracker over the buffer. The block-kind map is
 * read from BranchLineLayer's constructor without loading that class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using System.Reflection.PortableExecutable;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Tagging;
using VsEditorTools.Stubs;
using Xunit;

// The code flow lines draw in WPF, which Mono lacks; their click path ends in a region stored on the
// buffer, which the outlining tagger turns into the collapsible tag. These tests take that path
// from the parsed block tree on.
public class CodeFlowLinesTests
{
    private const string Source =
        "class C\r\n" +
        "{\r\n" +
        "    void Run(int n)\r\n" +
        "    {\r\n" +
        "        if (n > 0)\r\n" +
        "        {\r\n" +
        "            n--;\r\n" +
        "        }\r\n" +
        "    }\r\n" +
        "}\r\n";

    /// <summary>
    /// Returns the one list stored on the buffer under this key, creating it on the first call. The
    /// tests add regions to it and expect the tagger to report them, so the key has to match the
    /// one the tagger reads.
    /// </summary>
    private static List<CollapsibleRegion> Collapsers(ITextBuffer buffer)
    {
        return buffer.Properties.GetOrCreateSingletonProperty("CS14CollapserData", () => new List<CollapsibleRegion>());
    }

    private static List<ITagSpan<IOutliningRegionTag>> Tags(OutliningTagger tagger, ITextSnapshot snapshot)
    {
        // Asks for the whole snapshot as one span, so every stored region is a candidate.
        return tagger.GetTags(new NormalizedSnapshotSpanCollection(new SnapshotSpan(snapshot, 0, snapshot.Length))).ToList();
    }

    [Fact]
    public void ClickedBlockBecomesACollapsibleRegionThatFollowsEdits()
    {
        StubTextBuffer buffer = new StubTextBuffer(Source, "CSharp");
        BufferMethodTracker tracker = new BufferMethodTracker(buffer);
        tracker.SetParserFlag(true);
        OutliningTagger tagger = new OutliningTagger(buffer);

        // What the line's click stores for a block without preview markers: its span, first line
        // and keyword; the layer then tells the tagger registered on the buffer.
        HighlightNode ifBlock = ((IEventDeclaration)tracker.FindNodesInSpan(new SnapshotSpan(buffer.CurrentSnapshot, 0, Source.Length)).Single())
            .GetEntries().Single().GetEntries().Single().GetEntries().Single();
        Assert.Equal(CommentCategory.If, ifBlock.GetCategory());
        List<SnapshotSpan> changed = new List<SnapshotSpan>();
        tagger.TagsChanged += (sender, e) => changed.Add(e.Span);
        Collapsers(buffer).Add(new CollapsibleRegion(ifBlock.GetFullSpan(), ifBlock.GetTitle(), ifBlock.GetKeyword()));
        OutliningTagger registered;
        // Building the tagger put it in the buffer's properties under this key, and raising
        // TagsChanged through that entry reaches the handler added on tagger above.
        Assert.True(buffer.Properties.TryGetProperty("CS14Collapser", out registered));
        registered.RaiseTagsChanged(ifBlock.GetFullSpan());
        Assert.Equal(ifBlock.GetFullSpan(), changed.Single());

        // Text typed above the block moves the region with it.
        buffer.Insert(0, "// note\r\n");
        ITagSpan<IOutliningRegionTag> tag = Tags(tagger, buffer.CurrentSnapshot).Single();
        Assert.Same(buffer.CurrentSnapshot, tag.Span.Snapshot);
        Assert.StartsWith("if (n > 0)", tag.Span.GetText());
        Assert.EndsWith("}", tag.Span.GetText());
        Assert.Equal(ifBlock.GetTitle(), tag.Tag.CollapsedForm);
        // The collapsed hint is the keyword given to the region.
        Assert.Equal("if", tag.Tag.CollapsedHintForm);
    }

    /// <summary>
    /// The layer's block-kind map as its constructor fills it. Mono can't load the WPF layer, so the
    /// pairs are read from the constructor's code: dup, category, kind, call to Add.
    /// </summary>
    private static Dictionary<CommentCategory, BranchKind> LayerLineKinds()
    {
        using (PEReader pe = new PEReader(File.OpenRead(typeof(CommentCategory).Assembly.Location)))
        {
            MetadataReader md = pe.GetMetadataReader();
            // Finds BranchLineLayer by name among the assembly's type definitions and takes its
            // only constructor.
            MethodDefinition ctor = md.GetTypeDefinition(md.TypeDefinitions.Single(t => md.GetString(md.GetTypeDefinition(t).Name) == "BranchLineLayer"))
                .GetMethods().Select(md.GetMethodDefinition).Single(m => md.GetString(m.Name) == ".ctor");
            byte[] il = pe.GetMethodBody(ctor.RelativeVirtualAddress).GetILBytes();
            // Opcodes 0x16 to 0x1E push the constants 0 to 8, and 0x1F pushes the one-byte operand
            // that follows it.
            Func<int, bool> isSmallInt = at => il[at] >= 0x16 && il[at] <= 0x1F;
            // Moves past a constant push: two bytes for the form with an operand, one byte
            // otherwise.
            Func<int, int> next = at => at + (il[at] == 0x1F ? 2 : 1);
            // For example, byte 0x18 gives 2, and 0x1F followed by 0x0C gives 12.
            Func<int, int> value = at => il[at] == 0x1F ? il[at + 1] : il[at] - 0x16;
            Dictionary<CommentCategory, BranchKind> kinds = new Dictionary<CommentCategory, BranchKind>();
            // The guard keeps the longest pattern within the array: dup, two two-byte pushes and a
            // five-byte call.
            for (int i = 0; i + 10 < il.Length; i++)
            {
                // A candidate is dup (0x25) followed by two constant pushes: the category, then
                // the kind.
                if (il[i] != 0x25 || !isSmallInt(i + 1) || !isSmallInt(next(i + 1)))
                    continue;
                int call = next(next(i + 1));
                // The call's 4-byte token follows its opcode and is read little-endian; its top
                // byte names the metadata table and the low 24 bits the row.
                int token = BitConverter.ToInt32(il, call + 1);
                // Only a callvirt (0x6F) to a member reference (table 0x0A) named Add records a
                // pair, and a later pair for the same category overwrites the earlier one.
                if (il[call] == 0x6F && token >> 24 == 0x0A && md.GetString(md.GetMemberReference(MetadataTokens.MemberReferenceHandle(token & 0xFFFFFF)).Name) == "Add")
                    kinds[(CommentCategory)value(i + 1)] = (BranchKind)value(next(i + 1));
            }
            return kinds;
        }
    }

    [Fact]
    public void DoLoopsAndAccessorsGetTheLineKindsOfLoopsAndMemberBodies()
    {
        const string source = "class C\r\n{\r\n    int P\r\n    {\r\n        get\r\n        {\r\n            return 0;\r\n        }\r\n    }\r\n" +
            "    void M()\r\n    {\r\n        do\r\n        {\r\n        }\r\n        while (true);\r\n    }\r\n}\r\n";
        StubTextBuffer buffer = new StubTextBuffer(source, "CSharp");
        BufferMethodTracker tracker = new BufferMethodTracker(buffer);
        tracker.SetParserFlag(true);
        List<HighlightNode> members = ((IEventDeclaration)tracker.FindNodesInSpan(new SnapshotSpan(buffer.CurrentSnapshot, 0, source.Length)).Single())
            .GetEntries().Single().GetEntries();
        Dictionary<CommentCategory, BranchKind> kinds = LayerLineKinds();

        // members[0] is the property, whose one entry is its get accessor; members[1] is M, whose
        // one entry is the do loop. A category missing from the map throws KeyNotFoundException.
        Assert.Equal(BranchKind.MemberBody, kinds[members[0].GetEntries().Single().GetCategory()]);
        Assert.Equal(BranchKind.IterationWhileDo, kinds[members[1].GetEntries().Single().GetCategory()]);
    }

    [Fact]
    public void RegionWhoseTextWasDeletedGivesNoTag()
    {
        StubTextBuffer buffer = new StubTextBuffer("a\r\n{\r\nb\r\n}\r\nc\r\n", "CSharp");
        OutliningTagger tagger = new OutliningTagger(buffer);
        // Positions 3 to 9 hold "{\r\nb\r\n}", and the second region is empty from the start.
        Collapsers(buffer).Add(new CollapsibleRegion(new SnapshotSpan(buffer.CurrentSnapshot, 3, 7), "{...}", "block"));
        Collapsers(buffer).Add(new CollapsibleRegion(new SnapshotSpan(buffer.CurrentSnapshot, 0, 0), "empty", "none"));

        // Deleting exactly the first region's text leaves it empty too, and the test expects
        // neither region to give a tag.
        buffer.Delete(new Span(3, 7));

        Assert.Empty(Tags(tagger, buffer.CurrentSnapshot));
    }

    [Fact]
    public void TagsAreGivenForTheRequestedSnapshot()
    {
        StubTextBuffer buffer = new StubTextBuffer("a\r\n{\r\nb\r\n}\r\n", "CSharp");
        ITextSnapshot before = buffer.CurrentSnapshot;
        OutliningTagger tagger = new OutliningTagger(buffer);
        // The insert shifts the brace from position 3 to position 5.
        buffer.Insert(0, "xx");
        // Stored on the newer snapshot, asked for on the older one.
        Collapsers(buffer).Add(new CollapsibleRegion(new SnapshotSpan(buffer.CurrentSnapshot, 5, 7), "{...}", "block"));

        // The region, stored at 5 on the newer snapshot, is mapped back to 3 on the older one, and
        // the tag is built on that older snapshot.
        ITagSpan<IOutliningRegionTag> tag = Tags(tagger, before).Single();
        Assert.Same(before, tag.Span.Snapshot);
        Assert.Equal("{\r\nb\r\n}", tag.Span.GetText());
        // An empty request gives no tags.
        Assert.Empty(tagger.GetTags(new NormalizedSnapshotSpanCollection()));
    }
}
