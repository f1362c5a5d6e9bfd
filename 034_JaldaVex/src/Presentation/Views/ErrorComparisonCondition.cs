using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using Infragistics.Windows.Controls;


namespace JaldaVex.Presentation.Views
{
    /// <summary>
    /// This is needed for the xamDataTree, so that individual trees regarding
    /// errors and warnings can be set to visible or not visible
    /// </summary>
    public class ErrorComparisonCondition : ICondition, ICloneable
    {
        #region private fields

        /// <summary>
        /// This variable persists the visibility of all kind of error icons. 
        /// These icons uniquely identify the error or warning
        /// sets with their error fixes (e.g. local errors, global errors)
        /// </summary>
        static HashSet<BitmapImage> HiddenCategories = new HashSet<BitmapImage>();

        #endregion


        /// <summary>
        /// Set the category visibility for the given image
        /// </summary>
        /// <param name="image"></param>
        /// <param name="value"></param>
        public static void SetCategoryVisible(BitmapImage image, bool value)
        {
            // Hidden state lives in one static set shared by every instance and every tree.
            if (value)
                HiddenCategories.Remove(image);
            else
                HiddenCategories.Add(image);
        }

        /// <summary>
        /// Clear all stored hidden category images
        /// </summary>
        public static void ClearAll()
        {
            // Makes every category visible again.
            HiddenCategories.Clear();
        }
        
        /// <summary>
        /// Match only images whose category is not hidden
        /// </summary>
        /// <param name="value"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public bool IsMatch(object value, ConditionEvaluationContext context)
        {
            // Values that are not bitmap images never match, so such rows are always filtered out.
            var item = value as BitmapImage;
            if (item == null)
                return false;

            // Matches by set membership, so only the same image instance used when hiding counts
            // as hidden.
            return !HiddenCategories.Contains(item);
        }

        /// <summary>
        /// Clone this condition
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Holds no state of its own, so a new instance behaves the same as this one.
            return new ErrorComparisonCondition();
        }
    }
}
