/*
 * Holds one category's numeric id and name, fixed at construction because both setters are
 * private; LogSource uses these pairs to turn ids into names and back.
 */
namespace ALVATRO.ToolPattern.Logging.LogSources
{
    internal class LogCategorySettings : ILogCategorySettings
    {
        private uint id;
        public uint Id
        {
            get
            {
                return id;
            }
            private set
            {
                id = value;
            }
        }

        private string name;
        public string Name
        {
            get
            {
                return name;
            }

            private set
            {
                name = value;
            }
        }

        internal LogCategorySettings(string name, uint Id)
        {
            this.Name = name;
            this.Id = Id;
        }
    }
}
