using System;
using System.Configuration;

namespace ALVATRO.ToolPattern.Configuration
{
    /// <summary>
    /// Rejects a string that is empty or only white space. A missing value (<c>null</c>) is left to
    /// the required-property check.
    /// </summary>
    public sealed class NonEmptyStringValidator : ConfigurationValidatorBase
    {
        public override bool CanValidate(Type type)
        {
            return type == typeof(string);
        }

        public override void Validate(object value)
        {
            string text = value as string;
            if (text != null && text.Trim().Length == 0)
            {
                throw new ArgumentException(Messages.NonEmptyStringExpected);
            }
        }
    }
}
