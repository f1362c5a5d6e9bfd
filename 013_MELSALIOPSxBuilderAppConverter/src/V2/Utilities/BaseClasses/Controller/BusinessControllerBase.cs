/*
 * Empty base for business controllers, with no state or behaviour.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.BaseClasses.Controller
{
    public class BusinessControllerBase
    {
        #region Constructor

        public BusinessControllerBase()
        {
        }
        #endregion
    }
}
