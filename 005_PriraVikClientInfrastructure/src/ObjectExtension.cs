/*
 * Makes a deep copy of any object by binary-serializing it into memory and deserializing it back.
 */
namespace PriraVik.Client.Infrastructure
{
    public static class ObjectExtension
    {
        /// <summary>
        /// Serialize a control from one control to the target control.
        /// </summary>
        /// <typeparam name="T">Control</typeparam>
        /// <param name="objSource">The source control</param>
        /// <returns></returns>
        public static T CopyObject<T>(this object objSource)
        {
            using (var stream = new System.IO.MemoryStream())
            {
                // Every object in the graph must be marked serializable or Serialize throws; the
                // cast throws if the copy is not a T.
                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                formatter.Serialize(stream, objSource);

                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
