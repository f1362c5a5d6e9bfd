namespace MELSALIO.PSxBuilder.Utilities
{
    using System;
    using System.Xml.Xsl;
    using MELSALIO.Common.Interface.Application;
    using MELSALIO.Common.Utilities;

    /// <summary>
    /// Applies an XSLT stylesheet to a file (taken from the converter's V2 copy, MELSALIO.PSxBuilder.AppConverter);
    /// the Unity Pro driver converts the exported unitpro.xef into unitpro.xaf with it.
    /// </summary>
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
                // The stylesheet is loaded and compiled again on every call.
                myXslTrans.Load(_xsltFileName);
                myXslTrans.Transform(inputFileName, outputFileName);
            }
            catch (Exception e)
            {
                // Any failure, including a missing stylesheet or input file, is logged and
                // reported as false rather than thrown.
                _log.Error("XSLT driver issue: " + e.Message);
                return false;
            }

            return true;
        }
    }
}
