namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.ErrorManagement
{
    /// <summary>
    /// This is the delegate of funtions called when error and event treatment
    /// is needed.
    /// </summary>
    public delegate bool EventFunctionTemplate();
}
