/*
 * Applies an XSLT stylesheet, whose path is fixed at construction, to an input XML file and writes
 * the result to an output file. Convert returns false and logs the exception message instead of
 * throwing.
 */
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;
using System;
using System.Xml.Xsl;

namespace MELSALIO.PSxBuilder.AppConverter.V1.Utilities.Helpers
{
    public class xsltConverter
    {
        private ILogger _log = ApplicationContext.Logger;
        private string _xsltFileName;

        public xsltConverter(string xsltFileName)
        {
            _xsltFileName = xsltFileName;
        }

        public bool Convert(string inputFileName, string outputFileName )
        {
            try
            {
                XslCompiledTransform transformation = new XslCompiledTransform();
                // The stylesheet is loaded and compiled again on every Convert call.
                transformation.Load(_xsltFileName);

                transformation.Transform(inputFileName, outputFileName);
            }
            catch (Exception e)
            {
                _log.Error("XSLT driver issue: " + e.Message);
                return false;
            }
            return true;
        }
    }
}
