/*
 * Pairs an optional database key with a description text.
 */
using System;

namespace PriraVik.BusinessObjects;

[Serializable]
public class Localization {
  public int? DatabaseID { get; set; }
  public string Description { get; set; }
}
