/// <summary>
/// Holds process-wide static search state: a filter, a scope and an active flag. TryLoad fills all
/// three from an element that implements IContainedSymbol and has a non-empty display name.
/// Otherwise it returns false and leaves the state unchanged.
/// </summary>
internal static class SearchScopeState {
    private static string _currentFilter;
    private static string _currentScope;
    private static bool _isActive;

    public static string CurrentFilter() {
        return _currentFilter;
    }

    public static void SetCurrentFilter(string value) {
        _currentFilter = value;
    }

    public static string CurrentScope() {
        return _currentScope;
    }

    public static void SetCurrentScope(string value) {
        _currentScope = value;
    }

    public static bool IsActive() {
        return _isActive;
    }

    public static void SetIsActive(bool value) {
        _isActive = value;
    }

    public static bool TryLoad(CodeModelElement element) {
        IContainedSymbol symbol = element as IContainedSymbol;
        if (symbol != null && symbol.GetDisplayName().Length > 0) {
            SetCurrentFilter(symbol.GetDisplayName());
            SetCurrentScope(symbol.GetDescription());
            // The active flag mirrors the symbol's availability, so a loaded symbol can still
            // leave the state inactive.
            SetIsActive(symbol.IsAvailable());
            return true;
        }
        return false;
    }
}
