/*
 * Tests the code map's pieces one at a time: the kind and text filters, the kind filter form
 * writing to saved settings, which members show at each dimming level, which region a member is
 * grouped under, member spans that move with edits, and stored project data surviving a rename.
 * Parse and Member are the way into a parsed model: Parse turns the parser on over a C# buffer,
 * and Member picks one member of a parsed type by its name. Settings.Default is shared static
 * state that the form test writes and saves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualStudio.Text;
using SyvoRix.CodeSMART.Features.CodeMap;
using VsEditorTools.Stubs;
using Xunit;

public class CodeMapTests
{
    /// <summary>
    /// The buffer gets content type CSharp, and the tracker is switched to parse before any test
    /// reads GetRootNode from it.
    /// </summary>
    private static BufferMethodTracker Parse(string text)
    {
        BufferMethodTracker tracker = new BufferMethodTracker(new StubTextBuffer(text, "CSharp"));
        tracker.SetParserFlag(true);
        return tracker;
    }

    /// <summary>
    /// Single throws when no member, or more than one, has the name, so a misparsed model fails the
    /// test here instead of giving another member. The cast takes the type element to be a
    /// CodeModelContext.
    /// </summary>
    private static CodeModelElement Member(CodeModelElement type, string name)
    {
        return ((CodeModelContext)type).GetMembers().Single(m => m.GetName() == name);
    }

    [Fact]
    public void KindAndTextFilterDecideWhatShows()
    {
        // One flag per enum name, all false, so only the Method flag set next is on.
        bool[] kinds = new bool[Enum.GetNames(typeof(CodeMapItemKind)).Length];
        kinds[(int)CodeMapItemKind.Method] = true;

        Assert.True(CodeMapFilter.IsKindShown(kinds, CodeMapItemKind.Method));
        Assert.False(CodeMapFilter.IsKindShown(kinds, CodeMapItemKind.Property));
        // A kind past the end of an older, shorter array is shown.
        Assert.True(CodeMapFilter.IsKindShown(new bool[2], CodeMapItemKind.Variable));

        // The match ignores case: "settings" is found inside "LoadSettings".
        Assert.True(CodeMapFilter.MatchesText("LoadSettings", "settings"));
        Assert.False(CodeMapFilter.MatchesText("LoadSettings", "save"));
        // An empty filter text matches any name.
        Assert.True(CodeMapFilter.MatchesText("Anything", ""));
    }

    [Fact]
    public void KindFilterIsKeptThroughASettingsReload()
    {
        // Both settings are saved as true first, so the Property assertion can pass only if the
        // form's OK writes it back as false.
        Settings.Default.CM_ShowItemKind_Property = true;
        Settings.Default.CM_ShowItemKind_Method = true;
        Settings.Default.Save();
        CodeMapSettings settings = new CodeMapSettings();
        // The map's in-memory kinds all start off; the test then sets the checkboxes itself,
        // whatever the form showed.
        settings.ShowItemKinds(new bool[Enum.GetNames(typeof(CodeMapItemKind)).Length]);

        using (ItemKindFilterForm form = new ItemKindFilterForm(settings))
        {
            form.Show();
            ListView kinds = (ListView)form.Controls.Find("listView1", true).Single();
            // Every item is checked, then the one at Property's enum index is cleared, which takes
            // the list's item order to follow the enum.
            kinds.Items.Cast<ListViewItem>().ToList().ForEach(i => i.Checked = true);
            kinds.Items[(int)CodeMapItemKind.Property].Checked = false;
            ((Button)form.Controls.Find("btnOK", true).Single()).PerformClick();
        }

        // Each save makes every map reload its CodeMapSettings from these.
        Assert.False(Settings.Default.CM_ShowItemKind_Property);
        Assert.True(Settings.Default.CM_ShowItemKind_Method);
    }

    [Fact]
    public void FieldsShowByTheirLevelAndApiDeclaresByTheirOption()
    {
        // One private field, one public field, one field with no modifier and one method sit in
        // the same type, so each case is checked against the same settings.
        BufferMethodTracker tracker = Parse("class C\n{\n    private int hidden;\n    public int shown;\n    int plain;\n    void Run() { }\n}\n");
        CodeModelElement type = tracker.GetRootNode().GetMembers().Single();
        CodeMapSettings settings = new CodeMapSettings();

        // At level 1 only public fields show, while the method shows although it is private by
        // default.
        settings.DimmingLevel(1);
        Assert.False(CodeMapFilter.IsMemberShown(Member(type, "hidden"), settings));
        Assert.True(CodeMapFilter.IsMemberShown(Member(type, "shown"), settings));
        // A C# member without a modifier is private.
        Assert.False(CodeMapFilter.IsMemberShown(Member(type, "plain"), settings));
        Assert.True(CodeMapFilter.IsMemberShown(Member(type, "Run"), settings));

        // Level 0 hides even the public field and level 2 shows the private one, so a higher level
        // lets more fields through.
        settings.DimmingLevel(0);
        Assert.False(CodeMapFilter.IsMemberShown(Member(type, "shown"), settings));
        settings.DimmingLevel(2);
        Assert.True(CodeMapFilter.IsMemberShown(Member(type, "hidden"), settings));
    }

    [Fact]
    public void MembersGroupUnderTheRegionInsideTheirType()
    {
        // Whole wraps the class, Outer sits inside it and Inner inside Outer. A lies in Inner, B
        // only in Outer, and D in neither.
        BufferMethodTracker tracker = Parse(
            "#region Whole\nclass C\n{\n    #region Outer\n    #region Inner\n    void A() { }\n    #endregion\n    void B() { }\n    #endregion\n    void D() { }\n}\n#endregion\n");
        CodeModelElement type = tracker.GetRootNode().GetMembers().Single();

        // The innermost region is returned: A is inside both Inner and Outer, and Inner is the one
        // found.
        Assert.Equal("Inner", CodeMapFilter.FindRegion(tracker, Member(type, "A"), type).GetName());
        Assert.Equal("Outer", CodeMapFilter.FindRegion(tracker, Member(type, "B"), type).GetName());
        // D lies only in the region around the whole class, which is not one of the class's.
        Assert.Null(CodeMapFilter.FindRegion(tracker, Member(type, "D"), type));
    }

    [Fact]
    public void StoredStateMakesMemberSpansFollowEdits()
    {
        BufferMethodTracker tracker = Parse("class C\n{\n    void A() { }\n}\n");
        ITextBuffer buffer = tracker.GetTextBuffer();
        CodeModelElement a = Member(tracker.GetRootNode().GetMembers().Single(), "A");
        int before = a.GetElementSpan().Start;

        // From here on the element's span is tracked through buffer edits. The insert at offset 0
        // is the edit that is checked.
        tracker.ApplyStoredStateToCodeElement(true);
        buffer.Replace(new Span(0, 0), "// note\n");

        // "// note\n" is 8 characters, so A's start moves by 8, and the span still covers exactly
        // the name.
        Assert.Equal(before + "// note\n".Length, a.GetElementSpan().Start);
        Assert.Equal("A", buffer.CurrentSnapshot.GetText(a.GetElementSpan()));
    }

    [Fact]
    public void RenamedProjectKeepsItsStoredData()
    {
        // Each call builds a new EnvDTE.Project proxy that answers only its Name getter, so the
        // store has to find entries by name and not by object identity.
        Func<string, EnvDTE.Project> project = name => CodeFlowExplorerTests.Proxy<EnvDTE.Project>(member => member == "get_Name" ? name : null);
        ProjectStore<ProjectData> store = new ProjectStore<ProjectData>("CodeMapData");
        // ProjectStore's load and save find the project's GUID through the package's services,
        // which Mono can't load (WPF): the data goes in as LoadProject puts it, under the name.
        ProjectData data = new ProjectData();
        // The private dictionary entries is filled directly, with the data keyed by the old
        // project name.
        FieldInfo entries = typeof(ProjectStore<ProjectData>).GetField("entries", BindingFlags.NonPublic | BindingFlags.Instance);
        ((Dictionary<string, ProjectData>)entries.GetValue(store)).Add("Inventory", data);

        // Visual Studio names the project that was renamed by its old file's full path.
        store.RenameProject(project("Warehouse"), Path.Combine(Path.GetTempPath(), "Inventory.csproj"));

        // The same object is found under the new name and nothing under the old one. For that to
        // hold, the old key Inventory must come from the path Inventory.csproj.
        Assert.Same(data, store.GetEntry(project("Warehouse")));
        Assert.Null(store.GetEntry(project("Inventory")));
    }
}
