/*
 * Holds a hash's bytes and compares them by content. AsString gives uppercase hex with no
 * separators, and the string constructor parses the same form back.
 */
using System.Linq;

namespace ALVATRO.ToolPattern.Security.DataProtection
{
    public class HashValue
    {
        private byte[] Value { get; set; }

        public byte[] AsBinary
        {
            get { return Value; }
        }

        public string AsString
        {
            get { return HashingConverter.ToString(Value); }
        }

        public HashValue(byte[] value)
        {
            Requires.NotNull(value, "value");

            // The array is kept as passed, and AsBinary returns that same array.
            Value = value;
        }

        public HashValue(string value)
        {
            Requires.NotNull(value, "value");

            Value = HashingConverter.ToByteArray(value);
        }

        public override bool Equals(object obj)
        {
            var hashValue = obj as HashValue;
            if (hashValue == null)
                return false;

            return Value.SequenceEqual(hashValue.Value);
        }

        public override int GetHashCode()
        {
            // Built from the first four bytes, so the hash needs at least four bytes.
            return HashingConverter.ToInt32(Value);
        }
    }
}
