/*
 * Tests two editor features over in-memory buffers. The first is what
 * CommentHighlighter.CreateTagSpan returns for one comment line: the classification, the marker
 * span and the styled text for line markers, task keywords and inline markup. The second is the
 * name spans CodeElementTagger keeps for each element kind, before and after edits. Both objects
 * are built without running their constructors, and their private fields are filled by reflection,
 * so these tests depend on field names, private method names and the constructor's string
 * literals. Describe and Texts flatten results into strings, so each assertion compares
 * classification, marker and text in one go.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;
using VsEditorTools.Stubs;
using Xunit;
using XSettings = SyvoRix.CodeSMART.Features.XComments.Settings;

/// <summary>
/// Rich-comment line rules (CommentHighlighter.CreateTagSpan) and the code-element name spans
/// (CodeElementTagger) over the text-model stand-in. Both constructors reach WPF or the package
/// services, which Mono can't load, so the objects are set up as their constructors leave them.
/// Separator lines ask the theme through the package services, so the tests stop before them.
/// </summary>
public class CommentAndClassificationTests
{
    /// <summary>
    /// The binding flags every reflective field and method lookup below uses.
    /// </summary>
    private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

    /// <summary>
    /// A classification type named after the highlighter field that holds it.
    /// </summary>
    private sealed class NamedType : IClassificationType
    {
        public NamedType(string name) { Classification = name; }
        public string Classification { get; private set; }
        public IEnumerable<IClassificationType> BaseTypes { get { return Enumerable.Empty<IClassificationType>(); } }
        /// <summary>
        /// Only the exact name matches, and BaseTypes is empty, so no type counts as another.
        /// </summary>
        public bool IsOfType(string type) { return type == Classification; }
    }

    /// <summary>
    /// The highlighter of "//" comments with every marker option on, as its constructor leaves it;
    /// the four inline-markup patterns are the constructor's own (read from its code).
    /// </summary>
    private static CommentHighlighter CreateHighlighter()
    {
        Type type = typeof(CommentHighlighter);
        // No constructor runs, so every field the tested method reads has to be set below; any
        // field left out stays null or zero.
        CommentHighlighter highlighter = (CommentHighlighter)FormatterServices.GetUninitializedObject(type);
        Action<string, object> set = (name, value) => type.GetField(name, Private).SetValue(highlighter, value);
        set("_cachedTags", new Dictionary<SnapshotSpan, SearchSession>());
        set("_commentStartToken", "//");
        set("_commentEndToken", string.Empty);
        set("_commentStartTokenLen", 2);
        set("_commentKind", CommentStyle.Double_Slash);
        // Held as object so that each SetValue changes the very instance stored in _opts. If
        // CommentSettings is a struct, writing to an unboxed local would leave the stored copy
        // unchanged.
        object options = new CommentSettings();
        foreach (FieldInfo option in typeof(CommentSettings).GetFields())
            option.SetValue(options, true);
        set("_opts", options);
        // Each IClassificationType field gets a NamedType carrying its own field name, so a result
        // reads as the field it came from, for example _regCommentXL. _regMDHeaders is built after
        // this loop because it reads those header fields.
        foreach (FieldInfo field in type.GetFields(Private).Where(f => f.FieldType == typeof(IClassificationType)))
            field.SetValue(highlighter, new NamedType(field.Name));
        set("_regMDHeaders", Enumerable.Range(1, 6).ToDictionary(level => level, level => (IClassificationType)type.GetField("_regMDHeader" + level, Private).GetValue(highlighter)));

        // The inline-markup patterns are the constructor literals containing the group (?<mk>.
        // Their code order has to match the order of regexFields, and the count check fails if the
        // constructor gains or loses one.
        string[] patterns = ConstructorStrings(type).Where(s => s.Contains("(?<mk>")).ToArray();
        string[] regexFields = { "_regexMKEM", "_regexMKStr", "_regexMKDel", "_regexMKUL" };
        Assert.Equal(regexFields.Length, patterns.Length);
        for (int i = 0; i < patterns.Length; i++)
            set(regexFields[i], new Regex(patterns[i]));
        return highlighter;
    }

    /// <summary>
    /// The string literals of a constructor, in code order (ldstr operands).
    /// </summary>
    private static IEnumerable<string> ConstructorStrings(Type type)
    {
        // Single requires exactly one constructor, of any access.
        ConstructorInfo ctor = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Single();
        byte[] il = ctor.GetMethodBody().GetILAsByteArray();
        // The bound keeps i + 4 inside the array, since each candidate reads the four bytes after
        // position i.
        for (int i = 0; i + 4 < il.Length; i++)
        {
            // The scan moves one byte at a time, so a matching pair can also fall inside another
            // instruction's operand.
            if (il[i] == 0x72 && il[i + 4] == 0x70)
            {
                string text = null;
                // The four bytes after the matched byte are read as a string token. A token from a
                // false match makes ResolveString throw ArgumentException, which is caught so the
                // candidate is skipped.
                try { text = type.Module.ResolveString(BitConverter.ToInt32(il, i + 1)); } catch (ArgumentException) { }
                if (text != null)
                    yield return text;
            }
        }
    }

    /// <summary>
    /// A code line follows the comment so the span ends before a newline. The optional prefix puts
    /// white space in front of the comment, and the span covers both. CreateTagSpan is private and
    /// takes that one span; it returns null when nothing on the line is styled.
    /// </summary>
    private static SearchSession Tag(CommentHighlighter highlighter, string comment, string prefix = "")
    {
        StubTextBuffer buffer = new StubTextBuffer(prefix + comment + "\nint x;\n", "CSharp");
        SnapshotSpan span = new SnapshotSpan(buffer.CurrentSnapshot, 0, prefix.Length + comment.Length);
        MethodInfo create = typeof(CommentHighlighter).GetMethod("CreateTagSpan", Private);
        return (SearchSession)create.Invoke(highlighter, new object[] { span });
    }

    private static SearchSession Tag(string comment, string prefix = "")
    {
        // Each call gets a fresh highlighter with every option on.
        return Tag(CreateHighlighter(), comment, prefix);
    }

    /// <summary>
    /// Classification of the text after the marker, the marker text, and the styled text.
    /// </summary>
    private static string Describe(SearchSession result)
    {
        if (result == null)
            return null;
        ClassifiedLineSpan source = result.GetSource();
        // The bracketed part is the marker from GetLineSpan and the quoted part is the styled text
        // from GetSpan. For "//# Title" that gives "#" and " Title", with the space kept.
        return source.GetClassification().Classification + " [" + source.GetLineSpan().GetText() + "] '" + source.GetSpan().GetText() + "'";
    }

    [Fact]
    public void LineMarkersPickHeaderLevelImportanceQuestionSizeAndRemoved()
    {
        // The header level is the count of '#': one gives _regMDHeader1 and three give
        // _regMDHeader3.
        Assert.Equal("_regMDHeader1 [#] ' Title'", Describe(Tag("//# Title")));
        Assert.Equal("_regMDHeader3 [###] ' Part'", Describe(Tag("//### Part")));
        // A '+' or "++" after '!' raises importance to XL or XXL. '?' is raised the same way.
        Assert.Equal("_regCommentImportantXL [!+] ' a'", Describe(Tag("//!+ a")));
        Assert.Equal("_regCommentImportantXXL [!++] ' a'", Describe(Tag("//!++ a")));
        Assert.Equal("_regCommentQuestion [?] ' why'", Describe(Tag("//? why")));
        Assert.Equal("_regCommentQuestionXXL [?++] ' why'", Describe(Tag("//?++ why")));
        Assert.Equal("_regCommentXL [+] ' big'", Describe(Tag("//+ big")));
        Assert.Equal("_regCommentXXL [++] ' big'", Describe(Tag("//++ big")));
        Assert.Equal("_regCommentXS [-] ' small'", Describe(Tag("//- small")));
        Assert.Equal("_regCommentXXS [--] ' tiny'", Describe(Tag("//-- tiny")));
        // 'x' is a marker only before white space; '~' always is.
        Assert.Equal("_regCommentRemoved [x ] 'gone'", Describe(Tag("//x gone")));
        Assert.Equal("_regCommentRemoved [~] 'gone'", Describe(Tag("//~gone")));
        // An 'x' followed by a letter is an ordinary word, so nothing is styled.
        Assert.Null(Tag("//xylophone"));
        // Leading white space moves the spans with the comment.
        Assert.Equal("_regMDHeader2 [##] ' Indented'", Describe(Tag("//## Indented", "    ")));
    }

    [Fact]
    public void MarkersWithoutTextOrBeyondSixHeaderLevelsStyleNothing()
    {
        // A marker with nothing after it gives null, and seven '#' is past the six levels held in
        // _regMDHeaders.
        Assert.Null(Tag("//!"));
        Assert.Null(Tag("//####### seven"));
        Assert.Null(Tag("// plain words"));
        Assert.Null(Tag("//!! x\n//! y"));
    }

    [Fact]
    public void TaskKeywordsAreFoundCaseInsensitivelyAndKeepTheirMarkerText()
    {
        // Keyword lines have an empty marker span, and the styled text starts at the keyword and
        // keeps everything after it. Spaces after "//" are skipped and case is ignored, so
        // "Undone" gives _regCommentUNDONE.
        Assert.Equal("_regCommentToDo [] 'TODO: fix'", Describe(Tag("// TODO: fix")));
        Assert.Equal("_regCommentHack [] 'hack around'", Describe(Tag("//hack around")));
        Assert.Equal("_regCommentUNDONE [] 'Undone'", Describe(Tag("//   Undone")));
    }

    [Fact]
    public void InlineMarkupGivesOneItemPerMatchWithBothMarkers()
    {
        // A line with only inline markup has no source but one item per match, and "a*b*c" adds no
        // item. Each item holds the opening marker as its source span, the inner text as its span
        // and the closing marker as its line span.
        SearchSession result = Tag("// use *this* or **that**, ~not~ _it_ but a*b*c");
        Assert.Null(result.GetSource());
        Assert.Equal(
            new[] { "_regMDEmphasis * this *", "_regMDStrongEmphasis ** that **", "_regMDStrikethrough ~ not ~", "_regMDUnderline _ it _" },
            result.GetItems().Select(item => item.GetClassification().Classification + " " + item.GetSourceSpan().GetText() + " " + item.GetSpan().GetText() + " " + item.GetLineSpan().GetText()));

        // Markup also runs on a line that has a marker.
        SearchSession marked = Tag("//! a *b*");
        Assert.Equal("_regCommentImportant [!] ' a *b*'", Describe(marked));
        // The single markup item on the marked line holds just the inner text, "b".
        Assert.Equal("b", marked.GetItems().Single().GetSpan().GetText());
    }

    [Fact]
    public void HidingTheCommentTokenWidensTheHiddenMarkerSpan()
    {
        // The shared setting is saved here and restored in finally, so later tests see its earlier
        // value.
        bool headerSetting = XSettings.Default.XC_AlsoHideCommentTokenForHeaderEtcLines;
        try
        {
            XSettings.Default.XC_AlsoHideCommentTokenForHeaderEtcLines = true;
            // With the token hidden, the marker span grows back over "//" to "//!", but not over
            // the two leading spaces.
            Assert.Equal("_regCommentImportant [//!] ' note'", Describe(Tag("//! note", "  ")));
            // Keyword lines never hide their token.
            Assert.Equal("_regCommentToDo [] 'TODO x'", Describe(Tag("// TODO x")));
        }
        finally
        {
            XSettings.Default.XC_AlsoHideCommentTokenForHeaderEtcLines = headerSetting;
        }
    }

    [Fact]
    public void FontSizesFollowTheirPercentagesBeforeAnySettingIsRead()
    {
        // Reload leaves the settings object as a fresh one: no value loaded yet.
        XSettings.Default.Reload();
        // With a base of 14, H1 comes out at 28, twice the base, and XS at 12. These are the
        // default percentages, since no setting has been loaded.
        FontSizePercentages.SetBaseFontSize(14);
        Assert.Equal(28, FontSizePercentages.GetScaledFontSize(FontSizePercentages.PercentH1Name()));
        Assert.Equal(12, FontSizePercentages.GetScaledFontSize(FontSizePercentages.PercentXsName()));
    }

    [Fact]
    public void TurnedOffOptionsLeaveTheirMarkersAlone()
    {
        // A highlighter of its own, so the options turned off here reach no other test.
        CommentHighlighter highlighter = CreateHighlighter();
        FieldInfo optionsField = typeof(CommentHighlighter).GetField("_opts", Private);
        CommentSettings options = (CommentSettings)optionsField.GetValue(highlighter);
        // What each numbered option controls is shown by the asserts below: '!' is no longer
        // styled, "++" loses XXL and "---" stays plain.
        options.Option01 = false;
        options.Option05 = false;
        options.Option16 = false;
        options.Option07 = false;
        // The changes reach the highlighter through this SetValue; if CommentSettings is a value
        // type, the local is only a copy.
        optionsField.SetValue(highlighter, options);

        Assert.Null(Tag(highlighter, "//! off"));
        // With XXL off, "++" falls back to XL on its first '+'.
        Assert.Equal("_regCommentXL [+] '+ big'", Describe(Tag(highlighter, "//++ big")));
        Assert.Null(Tag(highlighter, "//---"));
    }

    // ---------------------------------------------------------------------------------------
    // Code element names

    private const string Source =
        "using System;\n" +
        "namespace Demo\n" +
        "{\n" +
        "    #region Api\n" +
        "    public class Widget\n" +
        "    {\n" +
        "        public Widget() { }\n" +
        "        private int Count { get; set; }\n" +
        "        [Obsolete] public void Run() { }\n" +
        "        private void Helper() { }\n" +
        "        protected static int operator +(Widget a) { return 0; }\n" +
        "        struct Inner { private void Deep() { } }\n" +
        "    }\n" +
        "    #endregion\n" +
        "}\n";

    /// <summary>
    /// Sets up the tagger without its constructor, in an order that matters. The tracker parses the
    /// buffer, and ScanNow with the nested ScanScope value All fills the spans for the current
    /// snapshot using that tracker. The tracker's listener is then pointed at OnSearchResults, so
    /// later refreshes update the tagger.
    /// </summary>
    private static CodeElementTagger ScanParsed(StubTextBuffer buffer)
    {
        BufferMethodTracker tracker = new BufferMethodTracker(buffer);
        tracker.SetParserFlag(true);
        CodeElementTagger tagger = (CodeElementTagger)FormatterServices.GetUninitializedObject(typeof(CodeElementTagger));
        typeof(CodeElementTagger).GetField("methodTracker", Private).SetValue(tagger, tracker);
        Type scope = typeof(CodeElementTagger).GetNestedType("ScanScope", BindingFlags.NonPublic);
        typeof(CodeElementTagger).GetMethod("ScanNow", Private).Invoke(tagger, new object[] { Enum.Parse(scope, "All"), buffer.CurrentSnapshot });
        MethodInfo onSearchResults = typeof(CodeElementTagger).GetMethod("OnSearchResults", Private);
        // OnSearchResults is private, so the handler is bound to this tagger instance through
        // Delegate.CreateDelegate.
        tracker.CreateEventListener_TaggerIsStillNeeded((EventHandler<SearchEventArgs>)Delegate.CreateDelegate(typeof(EventHandler<SearchEventArgs>), tagger, onSearchResults));
        return tagger;
    }

    private static string[] Texts(CodeElementTagger tagger, ITextSnapshot snapshot, TaggerKind kind)
    {
        // The name texts of one kind's spans, in the order returned for that snapshot.
        return tagger.GetSpansForKind(snapshot, kind).Select(span => span.GetText()).ToArray();
    }

    [Fact]
    public void ParsedDocumentGivesNameSpansPerKind()
    {
        StubTextBuffer buffer = new StubTextBuffer(Source, "CSharp");
        CodeElementTagger tagger = ScanParsed(buffer);
        ITextSnapshot snapshot = buffer.CurrentSnapshot;

        // Only names are tagged, not whole declarations. The nested struct Inner counts as a class
        // definition, the protected static operator is grouped with the public methods, and the
        // nested struct's private method with the private ones.
        Assert.Equal(new[] { "Widget", "Inner" }, Texts(tagger, snapshot, TaggerKind.ClassDefinition));
        Assert.Equal(new[] { "Run", "+" }, Texts(tagger, snapshot, TaggerKind.MethodPublicDefinition));
        Assert.Equal(new[] { "Helper", "Deep" }, Texts(tagger, snapshot, TaggerKind.MethodPrivateDefinition));
        Assert.Equal(new[] { "Widget" }, Texts(tagger, snapshot, TaggerKind.ConstructorDefinition));
        Assert.Equal(new[] { "Count" }, Texts(tagger, snapshot, TaggerKind.PropertyDefinition));
        Assert.Equal(new[] { "Api" }, Texts(tagger, snapshot, TaggerKind.RegionDefinition));
        // Attribute spans keep their brackets.
        Assert.Equal(new[] { "[Obsolete]" }, Texts(tagger, snapshot, TaggerKind.Attribute));
    }

    [Fact]
    public void NameSpansFollowEditsToLaterSnapshots()
    {
        StubTextBuffer buffer = new StubTextBuffer(Source, "CSharp");
        CodeElementTagger tagger = ScanParsed(buffer);
        int run = Source.IndexOf("Run", StringComparison.Ordinal);

        // Inserting "Do" at the start of the name widens that span to "DoRun" in the new snapshot.
        // The spans after it shift but keep their texts.
        buffer.Insert(run, "Do");
        ITextSnapshot edited = buffer.CurrentSnapshot;
        Assert.Equal(new[] { "DoRun", "+" }, Texts(tagger, edited, TaggerKind.MethodPublicDefinition));
        Assert.Equal(new[] { "Helper", "Deep" }, Texts(tagger, edited, TaggerKind.MethodPrivateDefinition));
    }

    /// <summary>
    /// Asks the tagger's tracker for the refresh an edit gives and waits until the spans of the
    /// kind are the expected ones; returns the change the tracker reported.
    /// </summary>
    private static SearchEventArgs Refresh(CodeElementTagger tagger, bool lineCountChanged, TaggerKind kind, params string[] expected)
    {
        // The tracker is read back from the private field that ScanParsed set.
        BufferMethodTracker tracker = (BufferMethodTracker)typeof(CodeElementTagger).GetField("methodTracker", Private).GetValue(tagger);
        SearchEventArgs received = null;
        // A second listener records the arguments of the next notification; the tagger's own
        // listener is what updates the spans.
        tracker.CreateEventListener_TaggerIsStillNeeded((sender, e) => received = e);
        // SetActive starts the refresh, and its flag says whether the edit changed the line count.
        tracker.SetActive(lineCountChanged);
        // Polls every 50 ms, up to 200 times (about ten seconds), until a notification has arrived
        // and the spans match. The assertion after the loop reports the mismatch if time runs out.
        for (int i = 0; i < 200 && !(received != null && Texts(tagger, tracker.GetTextBuffer().CurrentSnapshot, kind).SequenceEqual(expected)); i++)
            System.Threading.Thread.Sleep(50);
        Assert.Equal(expected, Texts(tagger, tracker.GetTextBuffer().CurrentSnapshot, kind));
        return received;
    }

    [Fact]
    public void TypeAndMethodAddedOnNewLinesJoinTheirKindsSpansWithTheirMembers()
    {
        StubTextBuffer buffer = new StubTextBuffer(Source, "CSharp");
        CodeElementTagger tagger = ScanParsed(buffer);

        // Offset + 5 is just past the closing "    }" of Widget, so Extra goes on a new line after
        // the class. The later insert is made first, which keeps the unedited offset of the second
        // insert valid, and that insert lands inside Widget before its closing line.
        buffer.Insert(Source.IndexOf("    }\n    #endregion", StringComparison.Ordinal) + 5, "\n    class Extra { public void Added() { } }");
        buffer.Insert(Source.IndexOf("    }\n    #endregion", StringComparison.Ordinal), "        public void Fresh() { }\n");

        // Both inserts added lines, so true is passed.
        Refresh(tagger, true, TaggerKind.ClassDefinition, "Widget", "Inner", "Extra");
        // Fresh follows Widget's existing methods and Added comes after it, following text order.
        Assert.Equal(new[] { "Run", "+", "Fresh", "Added" }, Texts(tagger, buffer.CurrentSnapshot, TaggerKind.MethodPublicDefinition));
    }

    [Fact]
    public void MembersRenamedOrRemovedInALineLeaveTheModelAndTheNameSpans()
    {
        StubTextBuffer buffer = new StubTextBuffer(Source, "CSharp");
        CodeElementTagger tagger = ScanParsed(buffer);

        // Helper becomes Assist, a name of the same length, 6.
        buffer.Replace(new Span(Source.IndexOf("Helper", StringComparison.Ordinal), 6), "Assist");
        // An attribute put before an existing member that is paired with its old copy.
        buffer.Replace(new Span(Source.IndexOf("private int Count", StringComparison.Ordinal), 17), "[NonSerialized] private int Count");
        // Deleting the constructor text leaves its line empty.
        buffer.Replace(new Span(Source.IndexOf("public Widget() { }", StringComparison.Ordinal), 19), "");
        // None of these edits adds or removes a line, so false is passed.
        SearchEventArgs e = Refresh(tagger, false, TaggerKind.MethodPrivateDefinition, "Assist", "Deep");

        // The notification lists the changed members under their old names, in text order: Count
        // got an attribute and Helper was renamed. secondarySpans holds the removed constructor,
        // named Widget.
        Assert.Equal(new[] { "Count", "Helper" }, e.document.labeledSpans.Select(r => r.Item2));
        Assert.Equal(new[] { "[NonSerialized]", "[Obsolete]" }, Texts(tagger, buffer.CurrentSnapshot, TaggerKind.Attribute));
        Assert.Equal("Widget", e.document.secondarySpans.Single().GetName());
        Assert.Empty(Texts(tagger, buffer.CurrentSnapshot, TaggerKind.ConstructorDefinition));
        // The parent of a changed member is Widget's model, whose member list now has no
        // constructor and has Assist where Helper was.
        CodeModelContext widget = (CodeModelContext)e.document.labeledSpans[1].Item1.GetParent();
        Assert.Equal(new[] { "Count", "Run", "Assist", "operator +", "Inner" }, widget.GetMembers().Select(m => m.GetName()));
    }
}
