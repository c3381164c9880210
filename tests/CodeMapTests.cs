using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Microsoft.VisualStudio.Text;
using SyvoRix.CodeSMART.Features.CodeMap;
using VsEditorTools.Stubs;
using Xunit;

public class CodeMapTests
{
    private static BufferMethodTracker Parse(string text)
    {
        BufferMethodTracker tracker = new BufferMethodTracker(new StubTextBuffer(text, "CSharp"));
        tracker.SetParserFlag(true);
        return tracker;
    }

    private static CodeElement2 Member(CodeElement2 type, string name)
    {
        return ((CodeModelContext)type).GetMembers().Single(m => m.GetName() == name);
    }

    [Fact]
    public void KindAndTextFilterDecideWhatShows()
    {
        bool[] kinds = new bool[Enum.GetNames(typeof(CodeMapItemKind)).Length];
        kinds[(int)CodeMapItemKind.Method] = true;

        Assert.True(CodeMapFilter.IsKindShown(kinds, CodeMapItemKind.Method));
        Assert.False(CodeMapFilter.IsKindShown(kinds, CodeMapItemKind.Property));
        // A kind past the end of an older, shorter array is shown.
        Assert.True(CodeMapFilter.IsKindShown(new bool[2], CodeMapItemKind.Variable));

        Assert.True(CodeMapFilter.MatchesText("LoadSettings", "settings"));
        Assert.False(CodeMapFilter.MatchesText("LoadSettings", "save"));
        Assert.True(CodeMapFilter.MatchesText("Anything", ""));
    }

    [Fact]
    public void KindFilterIsKeptThroughASettingsReload()
    {
        Settings.Default.CM_ShowItemKind_Property = true;
        Settings.Default.CM_ShowItemKind_Method = true;
        Settings.Default.Save();
        CodeMapSettings settings = new CodeMapSettings();
        settings.ShowItemKinds(new bool[Enum.GetNames(typeof(CodeMapItemKind)).Length]);

        using (ItemKindFilterForm form = new ItemKindFilterForm(settings))
        {
            form.Show();
            ListView kinds = (ListView)form.Controls.Find("listView1", true).Single();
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
        BufferMethodTracker tracker = Parse("class C\n{\n    private int hidden;\n    public int shown;\n    void Run() { }\n}\n");
        CodeElement2 type = tracker.GetRootNode().GetMembers().Single();
        CodeMapSettings settings = new CodeMapSettings();

        settings.DimmingLevel(1);
        Assert.False(CodeMapFilter.IsMemberShown(Member(type, "hidden"), settings));
        Assert.True(CodeMapFilter.IsMemberShown(Member(type, "shown"), settings));
        Assert.True(CodeMapFilter.IsMemberShown(Member(type, "Run"), settings));

        settings.DimmingLevel(0);
        Assert.False(CodeMapFilter.IsMemberShown(Member(type, "shown"), settings));
        settings.DimmingLevel(2);
        Assert.True(CodeMapFilter.IsMemberShown(Member(type, "hidden"), settings));
    }

    [Fact]
    public void MembersGroupUnderTheRegionInsideTheirType()
    {
        BufferMethodTracker tracker = Parse(
            "#region Whole\nclass C\n{\n    #region Outer\n    #region Inner\n    void A() { }\n    #endregion\n    void B() { }\n    #endregion\n    void D() { }\n}\n#endregion\n");
        CodeElement2 type = tracker.GetRootNode().GetMembers().Single();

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
        CodeElement2 a = Member(tracker.GetRootNode().GetMembers().Single(), "A");
        int before = a.GetElementSpan().Start;

        tracker.ApplyStoredStateToCodeElement(true);
        buffer.Replace(new Span(0, 0), "// note\n");

        Assert.Equal(before + "// note\n".Length, a.GetElementSpan().Start);
        Assert.Equal("A", buffer.CurrentSnapshot.GetText(a.GetElementSpan()));
    }

    [Fact]
    public void ProjectDataRoundTripsThroughTheAlternateStream()
    {
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".vs10x");
        try
        {
            ProjectData data = new ProjectData { ProjectName = "Demo" };
            data.ValidateAtLoad();
            ProjectItemData<HistoryDataItem2> file = new ProjectItemData<HistoryDataItem2>("Widget.cs");
            file.DataItems.Add(new HistoryDataItem2("Widget#Run", "int", 3, 12, 4, new DateTime(2020, 1, 2)));
            data.ProjectHistory2Data.Add("Widget.cs", file);

            // A longer content written first must not survive the save that replaces it.
            AdsStorage.WriteStream(new MemoryStream(new byte[64 * 1024]), path, "CodeMapData");
            MemoryStream stream = new MemoryStream();
            new DataContractSerializer(typeof(ProjectData)).WriteObject(stream, data);
            AdsStorage.WriteStream(stream, path, "CodeMapData");

            Assert.True(File.Exists(path));
            Assert.Null(AdsStorage.ReadStream(path, "WorkbenchData"));
            ProjectData read;
            using (Stream saved = AdsStorage.ReadStream(path, "CodeMapData"))
            {
                read = (ProjectData)new DataContractSerializer(typeof(ProjectData)).ReadObject(saved);
            }
            read.ValidateAtLoad();

            HistoryDataItem2 entry = read.ProjectHistory2Data["Widget.cs"].DataItems.Single();
            Assert.Equal("Demo", read.ProjectName);
            Assert.Equal("Widget#Run", entry.CodeMapItemPath);
            Assert.Equal(3, entry.HistoryLevel);
            Assert.Equal(12, entry.Line);
            Assert.Empty(read.ProjectFavoriteData);
        }
        finally
        {
            foreach (string written in Directory.GetFiles(Path.GetDirectoryName(path), Path.GetFileName(path) + "*"))
            {
                File.Delete(written);
            }
        }
    }
}
