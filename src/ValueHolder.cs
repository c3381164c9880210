/*
 * Generic container for two values and the WPF Run that shows them. The accessors only read and
 * write the fields, so setting a value does not update the Run.
 */
using System.Windows.Documents;

/// <summary>
/// Holds two values and the text run that displays them.
/// </summary>
internal abstract class ValueHolder<TFirst, TSecond> {
   private TFirst _firstValue;
   private Run _run;
   private TSecond _secondValue;

   protected ValueHolder() {
   }
   public TFirst GetFirstValue() {
      return this._firstValue;
   }
   public void SetFirstValue(TFirst value) {
      this._firstValue = value;
   }
   public Run GetRun() {
      return this._run;
   }
   public void SetRun(Run value) {
      this._run = value;
   }
   public TSecond GetSecondValue() {
      return this._secondValue;
   }
   public void SetSecondValue(TSecond value) {
      this._secondValue = value;
   }
}
