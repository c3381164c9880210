using System;
using System.Collections.Generic;

using Microsoft.VisualStudio.Text;

using Microsoft.CodeAnalysis;

/// <summary>
/// Defines a code element with its tracked element and body spans.
/// </summary>
internal class CodeModelElement {
    /// <summary>
    /// Modifier tokens recognised on declarations.
    /// </summary>
    public enum ModifierKind {
        Public,
        Private,
        Protected,
        Internal,
        Virtual,
        Override,
        Static,
        Const
    }

    private EditorDocumentBase _context;
    private string _name;
    protected string qualifiedName;
    private string _text;
    private CodeElementKind _kind;
    private AccessModifier _access;
    private CodeModelContext _parent;
    private bool _isImplicit;
    private bool _isStatic;
    private readonly List<SyntaxNodeSpan> _children;

    /// <summary>
    /// Mapping modifier's token to them numbers.
    /// </summary>
    protected static Dictionary<string, ModifierKind> CSharpModifierMap;
    protected static Dictionary<string, ModifierKind> VisualBasicModifierMap;

    private ITrackingSpan _elementTrackingSpan;
    private Span _elementSpan;
    private ITextSnapshot _elementSnapshot;
    private Span _cachedElementSpan;
    private ITrackingSpan _bodyTrackingSpan;
    private Span _bodySpan;
    private ITextSnapshot _bodySnapshot;
    private Span _cachedBodySpan;
    private Span _displaySpan;

    /// <summary>
    /// Type init.
    /// </summary>
    static CodeModelElement() {
        CSharpModifierMap = new Dictionary<string, ModifierKind>();   // of support C Sharp 
        CSharpModifierMap.Add("public", ModifierKind.Public);
        CSharpModifierMap.Add("private", ModifierKind.Private);
        CSharpModifierMap.Add("protected", ModifierKind.Protected);
        CSharpModifierMap.Add("internal", ModifierKind.Internal);
        CSharpModifierMap.Add("virtual", ModifierKind.Virtual);
        CSharpModifierMap.Add("override", ModifierKind.Override);
        CSharpModifierMap.Add("static", ModifierKind.Static);
        CSharpModifierMap.Add("const", ModifierKind.Const);

        VisualBasicModifierMap = new Dictionary<string, ModifierKind>();  // of support vbNet
        VisualBasicModifierMap.Add("Public", ModifierKind.Public);
        VisualBasicModifierMap.Add("Private", ModifierKind.Private);
        VisualBasicModifierMap.Add("Protected", ModifierKind.Protected);
        VisualBasicModifierMap.Add("Friend", ModifierKind.Internal);
        VisualBasicModifierMap.Add("Overridable", ModifierKind.Virtual);
        VisualBasicModifierMap.Add("Overrides", ModifierKind.Override);
        VisualBasicModifierMap.Add("Shared", ModifierKind.Static);
        VisualBasicModifierMap.Add("Const", ModifierKind.Const);
    }
    /// <summary>
    /// Creates by syntax node, parent and document context.
    /// </summary>
    /// <param name="syntax"></param>
    /// <param name="parent"></param>
    /// <param name="context"></param>
    protected CodeModelElement(SyntaxNode syntax, CodeModelContext parent, EditorDocumentBase context) {
        _elementTrackingSpan = null;
        _elementSpan = CodeElementSpans.EmptySpan;
        _bodyTrackingSpan = null;
        _bodySpan = CodeElementSpans.EmptySpan;
        SetParent(parent);
        // VB members with no modifier default to public access here, C# members to private;
        // ApplyModifierTokens is expected to override this later.
        SetContext(context);
        SetAccess(context.GetTagParser() == LanguageKind.VisualBasic ? AccessModifier.Public : AccessModifier.Private);
        _children = new List<SyntaxNodeSpan>();
        // Only the plain element span is stored here; tracking spans are created later by
        // CreateTrackingSpans once a snapshot is known.
        SetElementSpan(CodeTextHelpers.GetNodeSpan(syntax));
        // The display span covers the whole declaration, body included.
        _displaySpan = SpanExtensions.ToSpan(syntax.Span);
    }

    public EditorDocumentBase GetContext() {
        return _context;
    }

    private void SetContext(EditorDocumentBase value) {
        _context = value;
    }

    public string GetName() {
        return _name;
    }
    /// <summary>
    /// Sets the name and builds the qualified name from the parent element.
    /// </summary>
    /// <param name="value"></param>
    public void SetName(string value) {
        _name = value;
        // Qualified name is built from the parent at call time, so SetParent must happen before
        // SetName or the prefix is lost. A parent that is not a CodeModelElement gives an unqualified
        // name.
        CodeModelElement parent = (object)GetParent() as CodeModelElement;
        qualifiedName = parent == null ? _name : string.Format("{0}.{1}", parent.GetQualifiedName(), _name);
    }

    public string GetQualifiedName() {
        return qualifiedName;
    }
    /// <summary>
    /// Text of the element.
    /// </summary>
    public string GetText() {
        return _text;
    }

    public void SetText(string value) {
        _text = value;
    }

    public CodeElementKind GetKind() {
        return _kind;
    }

    public void SetKind(CodeElementKind value) {
        _kind = value;
    }

    public AccessModifier GetAccess() {
        return _access;
    }

    public void SetAccess(AccessModifier value) {
        _access = value;
    }

    public CodeModelContext GetParent() {
        return _parent;
    }

    public void SetParent(CodeModelContext value) {
        _parent = value;
    }

    public bool GetIsImplicit() {
        return _isImplicit;
    }

    public void SetIsImplicit(bool value) {
        _isImplicit = value;
    }

    public bool GetIsStatic() {
        return _isStatic;
    }

    public void SetIsStatic(bool value) {
        _isStatic = value;
    }

    public List<SyntaxNodeSpan> GetChildren() {
        return _children;
    }
    /// <summary>
    /// Span of the element in the current snapshot.
    /// </summary>
    public Span GetElementSpan() {
        // In Static mode the stored span is returned as is and never follows edits through a
        // tracking span.
        if (GetContext().GetContextProvider() == ContextMode.Static) {
            return _elementSpan;
        }
        // Before CreateTrackingSpans runs, or when the span was empty, the raw span from parsing
        // is returned.
        if (_elementTrackingSpan == null) {
            return _elementSpan;
        }
        return GetElementSpanAt(_elementTrackingSpan.TextBuffer.CurrentSnapshot);
    }
    /// <summary>
    /// Getting element span in the given snapshot.
    /// </summary>
    /// <param name="snapshot"></param>
    /// <returns></returns>
    public Span GetElementSpanAt(ITextSnapshot snapshot) {
        if (GetContext().GetContextProvider() == ContextMode.Static) {
            return _elementSpan;
        }
        if (_elementTrackingSpan == null) {
            return _elementSpan;
        }
        // The translated span is cached per snapshot, so repeated calls on the same snapshot skip
        // GetSpan. Reference comparison is enough because snapshots are immutable.
        if (_elementSnapshot != snapshot) {
            _cachedElementSpan = _elementTrackingSpan.GetSpan(snapshot);
            _elementSnapshot = snapshot;
        }
        return _cachedElementSpan;
    }

    public ITrackingSpan GetElementTrackingSpan() {
        return _elementTrackingSpan;
    }

    public void SetElementTrackingSpan(ITrackingSpan value) {
        _elementTrackingSpan = value;
    }
    /// <summary>
    /// Span of the body in the current snapshot.
    /// </summary>
    public Span GetBodySpan() {
        if (GetContext().GetContextProvider() == ContextMode.Static) {
            return _bodySpan;
        }
        if (_bodyTrackingSpan == null) {
            return _bodySpan;
        }
        return GetBodySpanAt(_bodyTrackingSpan.TextBuffer.CurrentSnapshot);
    }
    /// <summary>
    /// Getting body span of the element.
    /// </summary>
    /// <param name="snapshot">Actual snapshot for getting text span.</param>
    /// <returns>Body span.</returns>
    public Span GetBodySpanAt(ITextSnapshot snapshot) {
        if (GetContext().GetContextProvider() == ContextMode.Static) {
            return _bodySpan;
        }
        if (_bodyTrackingSpan == null) {
            return _bodySpan;
        }
        // Same per-snapshot cache as the element span, kept separately so the two never overwrite
        // each other.
        if (_bodySnapshot != snapshot) {
            _cachedBodySpan = _bodyTrackingSpan.GetSpan(snapshot);
            _bodySnapshot = snapshot;
        }
        return _cachedBodySpan;
    }

    public ITrackingSpan GetBodyTrackingSpan() {
        return _bodyTrackingSpan;
    }

    public Span GetDisplaySpan() {
        return _displaySpan;
    }

    public void SetDisplaySpan(Span value) {
        _displaySpan = value;
    }

    protected void SetElementSpan(Span span) {
        _elementSpan = span;
    }

    protected void SetElementSpan(Microsoft.CodeAnalysis.Text.TextSpan span) {
        // A span conversion that throws leaves the previous element span, EmptySpan after
        // construction.
        try {
            _elementSpan = SpanExtensions.ToSpan(span);
        }
        catch { }
    }
    /// <summary>
    /// Body span between the given tokens.
    /// </summary>
    /// <param name="openToken"></param>
    /// <param name="closeToken"></param>
    protected void SetBodySpanFromTextSpans(SyntaxToken? openToken, SyntaxToken? closeToken) {
        // Without both delimiters the body stays EmptySpan, which later stops tracking and details
        // for the element.
        if (!openToken.HasValue || !closeToken.HasValue) {
            return;
        }
        try {
            // Body runs from just after the open token to just before the close token, assuming
            // one-character delimiters. Example: open at 10, close at 20 gives Span(11, 9),
            // covering 11 to 19. A close before the open makes a negative length, the constructor
            // throws and the body is left unchanged.
            _bodySpan = new Span(openToken.Value.SpanStart + 1, closeToken.Value.SpanStart - openToken.Value.SpanStart - 1);
        }
        catch { }
    }
    /// <summary>
    /// Body span between the given text spans.
    /// </summary>
    /// <param name="openSpan"></param>
    /// <param name="closeSpan"></param>
    protected void SetBodySpanFromTextSpans(Microsoft.CodeAnalysis.Text.TextSpan? openSpan, Microsoft.CodeAnalysis.Text.TextSpan? closeSpan) {
        if (!openSpan.HasValue || !closeSpan.HasValue) {
            return;
        }
        try {
            // Starts one character past the end of the open span, so it skips one extra character
            // after the delimiter. Example: open 10 to 12, close starting at 30 gives Span(13,
            // 17).
            _bodySpan = new Span(openSpan.Value.End + 1, closeSpan.Value.Start - openSpan.Value.End - 1);
        }
        catch { }
    }
    /// <summary>
    /// Initializing tracking spans by given snapshot.
    /// </summary>
    /// <param name="snapshot"></param>
    public void CreateTrackingSpans(ITextSnapshot snapshot) {
        if (snapshot != null) {
            // Empty spans get no tracking span, so the getters keep returning the fixed empty
            // value.
            if (_elementSpan != CodeElementSpans.EmptySpan) {
                // Edge-exclusive keeps text typed right at the element edges outside the element
                // span.
                _elementTrackingSpan = snapshot.CreateTrackingSpan(_elementSpan, SpanTrackingMode.EdgeExclusive);
            }
            if (_bodySpan != CodeElementSpans.EmptySpan) {
                // Edge-inclusive lets the body grow when text is typed at its edges, such as just
                // inside the braces.
                _bodyTrackingSpan = snapshot.CreateTrackingSpan(_bodySpan, SpanTrackingMode.EdgeInclusive);
            }

            foreach (SyntaxNodeSpan child in GetChildren()) {
                child.Track(snapshot);
            }
        }
    }

    public void SetElementSpanAndSnapshot(Span value, ITextSnapshot snapshot) {
        // Seeding the cache with this snapshot saves the first GetElementSpanAt call on it from
        // translating. The snapshot must not be null.
        _elementSpan = _cachedElementSpan = value;
        _elementSnapshot = snapshot;
        _elementTrackingSpan = snapshot.CreateTrackingSpan(value, SpanTrackingMode.EdgeExclusive);
    }

    /// <summary>
    /// Mapping modifier tokens on access and static state.
    /// </summary>
    protected virtual void ApplyModifierTokens(SyntaxTokenList tokens, Dictionary<string, ModifierKind> mapping) {
        SyntaxTokenList.Enumerator enumerator = tokens.GetEnumerator();
        while (enumerator.MoveNext()) {
            SyntaxToken token = enumerator.Current;
            ModifierKind resIndex;
            if (mapping.TryGetValue(token.Text, out resIndex)) {
                switch (resIndex) {
                    case ModifierKind.Private: {
                            SetAccess(AccessModifier.Private);
                            break;
                        }
                    case ModifierKind.Public: {
                            SetAccess(AccessModifier.Public);
                            break;
                        }
                    case ModifierKind.Protected: {
                            // Protected and internal in either order combine into
                            // ProtectedInternal; a later public or private overwrites the result.
                            SetAccess(GetAccess() == AccessModifier.Internal ? AccessModifier.ProtectedInternal : AccessModifier.Protected);
                            break;
                        }
                    case ModifierKind.Internal: {
                            // Mirrors the protected case, so "internal protected" gives the same
                            // result as "protected internal".
                            SetAccess(GetAccess() == AccessModifier.Protected ? AccessModifier.ProtectedInternal : AccessModifier.Internal);
                            break;
                        }
                    // Virtual, Override and Const match in the map but change nothing here.
                    case ModifierKind.Static: {
                            SetIsStatic(true);
                            break;
                        }
                }
            }
        }
    }
    /// <summary>
    /// Determine access text of the element.
    /// </summary>
    public string GetAccessText() {
        // An access value missing from the keyword table yields an empty string, not an exception.
        switch (GetContext().GetTagParser()) {
            case LanguageKind.CSharp: {
                    string val = string.Empty;
                    if (NameTables.AccessModifierKeywords.TryGetValue(GetAccess(), out val)) {
                        return val;
                    }
                    break;
                }
            case LanguageKind.VisualBasic: {
                    string val = string.Empty;
                    if (NameTables.AccessModifierDisplayNames.TryGetValue(GetAccess(), out val)) {
                        return val;
                    }
                    break;
                }
            default: {
                    break;
                }
        }
        return string.Empty;
    }
    /// <summary>
    /// Determine kind text of the element.
    /// </summary>
    public string GetKindText() {
        // Kinds with no keyword, or an unknown language, give an empty string.
        switch (GetContext().GetTagParser()) {
            case LanguageKind.CSharp: {
                    string val = string.Empty;
                    if (NameTables.TypeKeywords.TryGetValue(GetKind(), out val)) {
                        return val;
                    }
                    break;
                }
            case LanguageKind.VisualBasic: {
                    string val = string.Empty;
                    if (NameTables.TypeDisplayNames.TryGetValue(GetKind(), out val)) {
                        return val;
                    }
                    break;
                }
            default: {
                    break;
                }
        }
        return string.Empty;
    }
}
