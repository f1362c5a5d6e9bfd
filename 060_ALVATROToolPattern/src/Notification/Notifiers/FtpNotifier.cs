/*
 * Uploads a message's binary content to a configured FTP location. Initialize must run first to
 * set the address, optional credentials and category name. Process calls Match, which accepts only
 * messages with the FTP marker, a BinaryContent body and a matching category, then uploads the
 * stream under the content's name and checks the server's final status.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using ALVATRO.ToolPattern.Notification.Exceptions;

namespace ALVATRO.ToolPattern.Notification.Notifiers
{
  public class FtpNotifier : INotifier
  {
    public const string AddressParameterName = "address";
    public const string UserParameterName = "username";
    public const string PasswordParameterName = "password";

    private static void WriteRequestStream(WebRequest request, BinaryContent content)
    {
      var requestStream = request.GetRequestStream();
      // Rewinds first so the whole content is sent even if the stream was already read; this needs
      // a seekable stream.
      content.Stream.Seek(0, SeekOrigin.Begin);
      var buffer = new byte[BufforSize];
      int bytesRead;

      // Copies in blocks of BufforSize bytes; the last pass reads 0 and writes nothing, ending the
      // loop. E.g. 2500 bytes take passes of 1024, 1024, 452 and 0.
      do
      {
        bytesRead = content.Stream.Read(buffer, 0, BufforSize);
        requestStream.Write(buffer, 0, bytesRead);
      } while (bytesRead != 0);

      requestStream.Close();
    }

    private static WebRequest CreateRequest(Uri ftpAddress, string name, ICredentials credentials)
    {
      var request = WebRequest.Create(new Uri(ftpAddress, name));
      request.Method = WebRequestMethods.Ftp.UploadFile;

      if (credentials != null)
      {
        request.Credentials = credentials;
      }

      return request;
    }

    #region INotifier Members

    public bool Process(Message message)
    {
        Requires.NotNull(message, "message");

        if (!Match(message))
        {
            return false;
        }

        var content = message.Body as BinaryContent;

        if (!content.Stream.CanRead)
        {
            throw new FtpNotifierException(Messages.FtpCanNotReadStream);
        }

        WebRequest request = CreateRequest(ftpAddress, content.Name, credentials);

        try
        {
            WriteRequestStream(request, content);

            using (WebResponse respose = request.GetResponse())
            {
                // ClosingData is the status an FTP server reports after a completed transfer; any
                // other final status counts as failure.
                if (((FtpWebResponse) respose).StatusCode != FtpStatusCode.ClosingData)
                {
                    throw new FtpNotifierException(Messages.FtpFileSendingFailed);
                }
            }
        }
        catch (IOException ex)
        {
            throw new FtpNotifierException(Messages.FtpFileSendingFailed, ex);
        }

        return true;
    }

    public bool Match(Message message)
    {
      Requires.NotNull (message, "message");

      if (!message.Header.ContainsKey("ftp_marker") || !(message.Body is BinaryContent))
      {
          return false;
      }
      string notifierName = null;

      if (message.Header.ContainsKey("ftp_notifier"))
      {
        notifierName = (string) message.Header["ftp_notifier"];
      }

      var privateCategoryIsEmpty = string.IsNullOrEmpty(name);
      var explicitCategoryIsEmpty = string.IsNullOrEmpty(notifierName);

      // Empty categories only match each other: both empty gives true, exactly one empty gives
      // false; otherwise the names must be equal.
      if (privateCategoryIsEmpty | explicitCategoryIsEmpty)
      {
        return privateCategoryIsEmpty & explicitCategoryIsEmpty;
      }

      return name == notifierName;
    }

    public void Initialize(string notifierName, NameValueCollection nameValueCollection)
    {
        // Only an absolute ftp URI passes; anything else, including a missing address entry, fails
        // initialization.
        if (!Uri.TryCreate(nameValueCollection[AddressParameterName], UriKind.Absolute, out ftpAddress) ||
            ftpAddress.Scheme != Uri.UriSchemeFtp)
        {
            throw new NotifierInitializationException(Messages.WrongFtpNotifierConfigurationAddress);
        }
        name = notifierName;
        var username = nameValueCollection[UserParameterName];
        var password = nameValueCollection[PasswordParameterName];

        if (!string.IsNullOrEmpty(username))
        {
            credentials = new NetworkCredential(username, password);
        }
    }

    #endregion
    

    private string name;
    protected Uri ftpAddress;
    protected ICredentials credentials;
    private const int BufforSize = 1024;
  }
}
