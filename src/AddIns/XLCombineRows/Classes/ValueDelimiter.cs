/*
 * Immutable pairing of a delimiter string with display text and an ordering index, all set only by
 * the constructor; ToString returns Text for display.
 */
namespace AddinExpress.AddIns.XLCombineRows.Classes {
  public class ValueDelimiter {
    public string Text { get; private set; }
    public string Delimiter { get; private set; }
    public int OrderIndex { get; private set; }
    public ValueDelimiter(string delimiter, string text, int orderIndex) {
      Delimiter = delimiter;
      Text = text;
      OrderIndex = orderIndex;
    }
    public override string ToString() {
      return Text;
    }
  }
}
