#region Using Directives

using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

#endregion

namespace ALVATRO.ToolPattern.Reporting
{
    /// <summary>
    /// Provides helper methods for bitmap manipulation and rendering.
    /// </summary>
    public static class BitmapHelper
    {
        /// <summary>
        /// Renders the specified <see cref="UIElement"/> in a <see cref="BitmapFrame"/>
        /// using the passed <see cref="BitmapEncoder"/>, and saves it to the passed <see cref="Stream"/>.
        /// </summary>
        /// <param name="element">The <see cref="UIElement"/> to render.</param>
        /// <param name="width">The bitmap frame width.</param>
        /// <param name="height">The bitmap frame height.</param>
        /// <param name="stream">The stream to use to save the bitmap.</param>
        /// <param name="encoder">The <see cref="BitmapEncoder"/> to use.</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "Design")]
        public static void Render(UIElement element, int width, int height, Stream stream, BitmapEncoder encoder)
        {
            Requires.NotNull(element, "element");
            Requires.NotNull(stream, "stream");
            Requires.NotNull(encoder, "encoder");

            var container = new Canvas();
            // Adding the element fails if it already has a visual parent, so callers pass an
            // element not placed elsewhere in the tree.
            container.Children.Add(element);
            Size size = new Size(width, height);
            // The element is hosted in a fresh Canvas and given a measure and arrange pass so it
            // has a layout size before rendering; without layout, an element that was never shown
            // renders empty.
            container.Measure(size);
            container.Arrange(new Rect(size));
            // RenderTargetBitmap takes pixel dimensions; at 96 DPI one device-independent unit is
            // one pixel, so a 200x100 request yields a 200x100 image.
            var bitmap = new RenderTargetBitmap(width, height, 96, 96, System.Windows.Media.PixelFormats.Pbgra32);
            bitmap.Render(container);
            container.Children.Remove(element);
            // The frame is added to the caller's encoder, so reusing one encoder across calls
            // saves its earlier frames too.
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            // The stream is written but neither rewound nor closed; the caller owns it.
            encoder.Save(stream);
        }

        /// <summary>
        /// Renders the specified <see cref="UIElement"/> in a <see cref="BitmapFrame"/>
        /// using a <see cref="BitmapEncoder"/> of type <typeparamref name="TEncoder"/>, 
        /// and saves it to the passed <see cref="Stream"/>.
        /// </summary>
        /// <typeparam name="TEncoder">The <see cref="BitmapEncoder"/> to use.</typeparam>
        /// <param name="element">The <see cref="UIElement"/> to render.</param>
        /// <param name="width">The bitmap frame width.</param>
        /// <param name="height">The bitmap frame height.</param>
        /// <param name="stream">The stream to use to save the bitmap.</param>
        [SecurityCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "Design")]
        public static void Render<TEncoder>(UIElement element, int width, int height, Stream stream) where TEncoder : BitmapEncoder, new()
        {
            // The encoder type needs a public parameterless constructor, which the constraint
            // enforces.
            Render(element, width, height, stream, new TEncoder());
        }

        /// <summary>
        /// Renders the specified <see cref="UIElement"/> in a <see cref="BitmapFrame"/>
        /// using a PNG <see cref="BitmapEncoder"/>, and saves it to the passed <see cref="Stream"/>.
        /// </summary>
        /// <param name="element">The <see cref="UIElement"/> to render.</param>
        /// <param name="width">The bitmap width.</param>
        /// <param name="height">The bitmap height.</param>
        /// <param name="stream">The stream to use to save the bitmap.</param>
        [SuppressMessage("Microsoft.Security", "CA2122:DoNotIndirectlyExposeMethodsWithLinkDemands", Justification = "Design")]
        [SecurityCritical]
        public static void Render(UIElement element, int width, int height, Stream stream)
        {
            // PNG keeps the Pbgra32 alpha channel, so transparent areas stay transparent.
            Render(element, width, height, stream, new PngBitmapEncoder());
        }
    }
}
