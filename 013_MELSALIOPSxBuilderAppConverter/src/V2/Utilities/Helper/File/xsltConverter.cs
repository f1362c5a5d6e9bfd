/*
 * Applies the XSLT stylesheet given at construction to an input XML file and writes the result to
 * an output file, reporting success as a bool.
 */
namespace MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Helper.File
{
    using System;
    using System.Xml.Xsl;
    using System.IO;
    using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Application;
    using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

    public class xsltConverter 
    {
        private string _xsltFileName;
        private ILogger _log = ApplicationContext.Logger;

        public xsltConverter(string xsltFileName)
        {
            _xsltFileName = xsltFileName;
        }

        public bool Convert(string inputFileName, string outputFileName)
        {
            try
            {
                XslCompiledTransform myXslTrans = new XslCompiledTransform();
                // The stylesheet is loaded and compiled again on every Convert call, so edits to
                // the file between calls take effect.
                myXslTrans.Load(_xsltFileName);
                myXslTrans.Transform(inputFileName, outputFileName);
            }
            catch (Exception e)
            {
                // Any failure while loading or transforming is logged through the application
                // logger and turned into a false result instead of an exception.
                _log.Error("XSLT driver issue: " + e.Message);
                return false;
            }

            return true;
        }
    }
}
