/*
 * Deep-copies an object by writing it with a DataContractSerializer into memory and reading it
 * back, keeping shared references intact; the stream must be rewound before it is read.
 */
using System.IO;
using System.Runtime.Serialization;

namespace PriraVik.BusinessObjects;

public static class ObjectExtension {
  public static T CopyObject<T>(this object objSource) {
    using (var ms = new MemoryStream()) {
      var serializer = new DataContractSerializer(objSource.GetType(), new DataContractSerializerSettings { PreserveObjectReferences = true });

      serializer.WriteObject(ms, objSource);

      ms.Position = 0L;
      return (T)serializer.ReadObject(ms);
    }
  }
}
