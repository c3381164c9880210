using Microsoft.VisualStudio.Text;

/// <summary>
/// Holds a snapshot span and the text snapshot line it belongs to.
/// </summary>
internal class LineSpanHolder {
   /// <summary>
   /// The private constructor ensures every instance has a line, which cannot be replaced
   /// afterwards. The span stays default(SnapshotSpan) until SetSpan is called.
   /// </summary>
   private LineSpanHolder() {
   }
   public LineSpanHolder(ITextSnapshotLine snapshotLine) {
      this.SetLine(snapshotLine);
   }
   public SnapshotSpan GetSpan() {
      return this._location;
   }
   public void SetSpan(SnapshotSpan value) {
      this._location = value;
   }
   public ITextSnapshotLine GetLine() {
      return this._textSnapshotLine;
   }
   private void SetLine(ITextSnapshotLine value) {
      this._textSnapshotLine = value;
   }

   private ITextSnapshotLine _textSnapshotLine;
   private SnapshotSpan _location;
}
