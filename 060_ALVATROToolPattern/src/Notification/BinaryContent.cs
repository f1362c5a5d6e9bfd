using System;
using System.IO;

namespace ALVATRO.ToolPattern.Notification
{
  /// <summary>
  /// Represents binary content of message.
  /// </summary>
  public class BinaryContent : IDisposable
  {
    /// <summary>
    /// Gets or sets the content stream.
    /// </summary>
    /// <value>The content.</value>
    public Stream Stream
    { get; private set; }

    /// <summary>
    /// Gets or sets the name of this content.
    /// </summary>
    /// <value>The name.</value>
    public string Name
    { get; private set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="BinaryContent"/> class.
    /// </summary>
    /// <param name="path">The path to file which content will be loaded .</param>
    public BinaryContent (string path)
    {
      // The file is opened read-only and stays open until Dispose is called; the sent name is the
      // file name without its directory.
      Requires.NotNullOrEmpty (path, "path");

      Stream = new FileStream (path, FileMode.Open, FileAccess.Read);
      Name = Path.GetFileName (path);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BinaryContent"/> class.
    /// </summary>
    /// <param name="path">The path to file, which content will be loaded.</param>
    /// <param name="newFileName">New name which will be after the content is send.</param>
    public BinaryContent (string path, string newFileName)
    {
      // Both arguments must be non-empty; the content keeps the file's bytes but is sent under
      // newFileName instead of the original file name.
      Requires.NotNullOrEmpty (path, "path");
      Requires.NotNullOrEmpty (newFileName, "newFileName");

      Stream = new FileStream (path, FileMode.Open, FileAccess.Read);
      Name = newFileName;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="BinaryContent"/> class.
    /// </summary>
    /// <param name="stream">The stream containing binary content.</param>
    /// <param name="name">The name of attachment.</param>
    public BinaryContent (Stream stream, string name)
    {
      // The given stream is taken over, and Dispose closes it; callers should not dispose it
      // separately.
      Requires.NotNull (stream, "stream");
      Requires.NotNullOrEmpty (name, "name");

      Stream = stream;
      Name = name;
    }

    /// <summary>
    /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
    /// </summary>
    public void Dispose ()
    {
      // Closes the underlying stream, so the content cannot be sent again after disposal.
      Stream.Dispose ();
    }
  }
}
