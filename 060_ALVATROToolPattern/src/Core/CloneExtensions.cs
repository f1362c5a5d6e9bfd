using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace ALVATRO.ToolPattern
{
    /// <summary>
    /// Copies serializable objects.
    /// </summary>
    public static class CloneExtensions
    {
        /// <summary>
        /// Returns a deep copy of <paramref name="source"/> made by serializing it: every
        /// serialized field is copied, fields marked as not serialized (such as event handlers)
        /// are not.
        /// </summary>
        public static T Clone<T>(this T source) where T : class
        {
            if (source == null)
            {
                return null;
            }

            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, source);
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
