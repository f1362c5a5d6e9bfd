/*
 * Declares an internal class with no state whose only member is an empty parameterless
 * constructor.
 */
namespace MELSALIO.PSxBuilder.AppConverter
{
    class ConverterV1ToV2
    {
        public ConverterV1ToV2()
        {
        }
    }
}
