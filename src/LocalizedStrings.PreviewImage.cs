using System.Drawing;

/// <summary>
/// The preview image of the options dialog's host pages. The picture itself is not part of the
/// sources, so a blank placeholder in the preview's proportions stands in for it.
/// </summary>
internal sealed partial class LocalizedStrings {
  private static Bitmap previewImage;

  internal static Bitmap CodeSmartPreviewImage() {
    if (previewImage == null) {
      previewImage = new Bitmap(98, 68);
      using (Graphics graphics = Graphics.FromImage(previewImage)) {
        graphics.Clear(SystemColors.ButtonFace);
      }
    }
    return previewImage;
  }
}
