/*
 * UI context whose Data is the value given at construction, loaded by the constructor's refresh.
 */
namespace ALVATRO.ToolPattern.Presentation.Contexts
{
    public class StaticUIContext<T> : UIContext<T>
    {
        private readonly T value;

        public StaticUIContext(T value)
        {
            this.value = value;
            this.Refresh();
        }

        protected override object Query()
        {
            return this.value;
        }
    }
}
