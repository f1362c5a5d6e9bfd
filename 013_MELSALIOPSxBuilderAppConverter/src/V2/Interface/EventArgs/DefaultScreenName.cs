/*
 * String constants naming the home and exit screens, for use where a screen is identified by name.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Interface.EventArgs
{
    /*************************************************/
    public static class DefaultScreenName
    {
        public const string HOME = "Home";
        public const string EXIT = "Exit";
    }
    /*************************************************/
}
