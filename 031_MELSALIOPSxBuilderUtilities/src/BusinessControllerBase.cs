/*
 * Declares an empty class whose only member is a constructor that does nothing.
 */
using ALVATRO.ToolPattern.Presentation.ScreenControllers;

namespace MELSALIO.PSxBuilder.Utilities {
    public class BusinessControllerBase {

        #region Constructor	
        public BusinessControllerBase() {
        }

        #endregion Constructor

    }

}
