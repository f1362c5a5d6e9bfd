using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.ToolPattern.Localization
{
    /// <summary>
    /// Generic container for localized objects
    /// </summary>
    public static class LocalizedData
    {
        /// <summary>
        /// Wraps an object that may contain localized resources
        /// </summary>
        /// <param name="data">The object to wrap</param>
        /// <returns>A <see cref="ILocalizedData"/></returns>
        public static ILocalizedData Wrap(object data)
        {
            // Wraps the reference without copying it. Null is accepted, since nothing checks it.
            return new Wrapper(data);
        }

        private class Wrapper : PropertyChangedBase, ILocalizedData
        {
            /// <summary>
            /// Readonly, so Data always returns the object that was given at construction.
            /// </summary>
            private readonly object data;

            /// <summary>
            /// The encapsulated object that may contain localized resources
            /// </summary>
            public object Data
            {
                get { return data; }
            }

            internal Wrapper(object data)
            {
                this.data = data;
            }
        }
    }
}
