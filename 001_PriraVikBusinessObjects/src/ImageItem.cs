/*
 * Describes a named image stored at a path, with its image type and optional database, user and
 * group keys; the constructor leaves the keys null, the strings empty and the type None.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects;

public class ImageItem {
  [Description("NOTIMPORTABLE")]
  public int? UserID { get; set; }
  [Description("NOTIMPORTABLE")]
  public int? GroupID { get; set; }
  [Description("NOTIMPORTABLE")]
  public int? DatabaseID { get; set; }
  [Description("Descriptive Name")]
  [RequiredField()]
  public string Name { get; set; }
  [Description("Image Path")]
  [RequiredField()]
  public string Path { get; set; }
  [Description("Image Type")]
  [RequiredField()]
  public ImageTypes ImageType { get; set; }

  public ImageItem() {
    UserID = null;
    GroupID = null;
    DatabaseID = null;
    Name = "";
    Path = "";
    ImageType = ImageTypes.None;
  }
}
