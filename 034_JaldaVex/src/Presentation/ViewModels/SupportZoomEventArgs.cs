/*
 * Event data that passes an IZoomContext to handlers through a public field; SupportZoom holds the
 * string "SupportZoom".
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace JaldaVex.Presentation.ViewModels
{
   public class SupportZoomEventArgs : EventArgs
   {
      public static readonly string SupportZoom = "SupportZoom";

      [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields")]
      public IZoomContext ZoomContext;

      public SupportZoomEventArgs(IZoomContext zoomContext)
      {
         ZoomContext = zoomContext;
      }
   }
}
