using System.Windows;
using System.Windows.Data;

namespace ALVATRO.ToolPattern.Presentation.Views
{
    /// <summary>
    /// This class helps data-binding from code-behind views.
    /// </summary>
    public static class DataBindingHelper
    {
        /// <summary>
        /// Generates the binding object with necessary parameters.
        /// </summary>
        /// <param name="path">Source property path.</param>
        /// <param name="bindingMode">Specifies the direction of data flow of the binding.</param>
        /// <param name="source">Source object.</param>
        public static Binding CreateBindingObject(string path, BindingMode bindingMode, object source)
        {
            // The path string is parsed by PropertyPath at binding time, so a misspelled path
            // fails silently in the binding rather than here.
            return new Binding()
            {
                Path = new PropertyPath(path),
                Mode = bindingMode,
                Source = source
            };
        }

        /// <summary>
        /// Generates the binding object wtih necessary parameters.
        /// </summary>
        /// <param name="dp">Source dependency property.</param>
        /// <param name="bindingMode">Specifies the direction of data flow of the binding.</param>
        /// <param name="source">Source object.</param>
        public static Binding CreateBindingObject(DependencyProperty dp, BindingMode bindingMode, object source)
        {
            // Building the path from the dependency property itself avoids string lookup, so a
            // renamed property breaks at compile time instead of silently.
            return new Binding()
            {
                Path = new PropertyPath(dp),
                Mode = bindingMode,
                Source = source
            };
        }
    }
}
