namespace ALVATRO.ToolPattern.Presentation.Screens
{
    using System;

    /// <summary>
    /// Declares a view as a screen: its identifier, title and category, the model it shows and
    /// its default layout.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ScreenAttribute : Attribute
    {
        public ScreenAttribute(string id, string title, string category)
        {
            Id = id;
            Title = title;
            Category = category;
        }

        public string Id { get; private set; }

        public string Title { get; private set; }

        public string Category { get; private set; }

        /// <summary>
        /// Gets or sets the type of the model the screen shows.
        /// </summary>
        public Type Responsible { get; set; }

        public ScreenLayout DefaultLayout { get; set; }
    }
}
