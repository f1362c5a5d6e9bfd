using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace ALVATRO.ToolPattern.Printing
{
    /// <summary>Provides machine-independent page setup settings for printing.</summary>
    /// <remarks>
    /// <para>
    /// Any user interface driven page setup has to 
    /// reconsider the selected print ticket for each 
    /// target device. Thus, the page setup of this 
    /// library is machine-resp. printer-independent.
    /// </para>
    /// </remarks>
    [Serializable]
    public abstract class PageSetup : INotifyPropertyChanged, ISerializable
    {
        /// <summary>Gets the default page size (A4).</summary>
        /// <remarks>
        /// This is the default value of the <see cref="Size"/> property.
        /// </remarks>
        public static readonly Size DefaultSize = new Size(210.0 / 25.4 * 96, 297.0 / 25.4 * 96);

        /// <summary>Gets the default margin (50 device-independent units).</summary>
        public static readonly Thickness DefaultMargin = new Thickness(50);

        /// <summary>
        /// DefaultSize is A4 converted from millimetres to 96-per-inch units. For example, 210 /
        /// 25.4 * 96 ≈ 793.7 wide and 297 / 25.4 * 96 ≈ 1122.5 high.
        /// </summary>
        private Size size = DefaultSize;
        private Thickness margin = DefaultMargin;
        private bool scaleFit;

        // event storage
        [NonSerialized] PropertyChangedEventHandler propertyChanged;
        #region event PropertyChanged

        /// <summary>Occurs when a property value changes.</summary>
        /// <remarks>
        /// This event is implemented if the System.ComponentModel.INotifyPropertyChanged is implemented.
        /// </remarks>
        public event PropertyChangedEventHandler PropertyChanged
        {
            // Lock-free subscribe. Delegates are immutable, so Combine builds a new list.
            // CompareExchange stores it only if the field still holds the list this pass started
            // from. Otherwise it returns the newer list and the loop retries with it, so a handler
            // added concurrently is never overwritten.
            add
            {
                PropertyChangedEventHandler onOld;
                PropertyChangedEventHandler onInitial = this.propertyChanged; // to avoid locking
                do
                {
                    onOld = onInitial;
                    PropertyChangedEventHandler on = (PropertyChangedEventHandler)Delegate.Combine(onOld, value);
                    // The loop exits only when the returned value equals the snapshot, meaning
                    // this thread's exchange took effect.
                    onInitial = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, on, onOld);
                } while (onInitial != onOld);
            }
            // Same retry scheme as add. Remove returns the list unchanged when the handler was
            // never subscribed, so the first exchange succeeds and the loop ends.
            remove
            {
                PropertyChangedEventHandler onOld;
                PropertyChangedEventHandler onInitial = this.propertyChanged; // to avoid locking
                do
                {
                    onOld = onInitial;
                    PropertyChangedEventHandler on = (PropertyChangedEventHandler)Delegate.Remove(onOld, value);
                    onInitial = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, on, onOld);
                } while (onInitial != onOld);
            }
        }
        #endregion

        #region constructor & deserialization
        /// <summary>Initializes a new instance of the <see cref="PageSetup"/> class.</summary>
        protected PageSetup() { }
        /// <summary>Initializes a new instance of the <see cref="PageSetup"/> class from serialized data.</summary>
        /// <param name="info">The SerializationInfo object.</param>
        /// <param name="context">The StreamingContext object.</param>
        protected PageSetup(SerializationInfo info, StreamingContext context)
        {
            // These keys must match those written in GetObjectData. A missing key makes the getter
            // throw. Fields are assigned directly, bypassing the setters, so neither their checks
            // nor PropertyChanged apply here.
            size = (Size)info.GetValue("Size", typeof(Size));
            // Margin is stored as four separate doubles and rebuilt in Left, Top, Right, Bottom
            // order, matching the Thickness constructor.
            margin = new Thickness(info.GetDouble("Margin-Left"), info.GetDouble("Margin-Top"), info.GetDouble("Margin-Right"), info.GetDouble("Margin-Bottom"));
            scaleFit = info.GetBoolean("ScaleFit");
        }
        #endregion


        #region abstract & virtual methods


        /// <summary>Gets the header visual for the specified page.</summary>
        /// <param name="pageNumber">
        /// The current page number. The first page gets the page number 0 (zero).
        /// If a page header should display the page number then this parameter must 
        /// be increased by one.
        /// </param>
        /// <param name="pageMargin">
        /// The page's size minus any scaling. This parameter is used 
        /// for proper header placement in the scale to fit mode.
        /// </param>
        /// <param name="paginator">
        /// The <see cref="DocumentPaginator"/> this PageSetup is used for.
        /// This parameter can be used for evaluation of the paginator's content.
        /// </param>
        /// <returns>The page header or null (for none).</returns>
        /// <remarks>
        /// <para>
        /// The specified header's size will be the specified size margin.
        /// </para>
        /// <para>
        /// You can dynamically get the header and footer visual bounds evaluating <paramref name="pageMargin"/>
        /// in correlation with the <see cref="Size"/> and the <see cref="Margin"/> properties:
        /// </para>
        /// <list type="bullet">
        /// <item>Header width := pageMargin.Width - Margin.Left - Margin.Right</item>
        /// <item>Header height := pageMargin.Top - Margin.Top</item>
        /// <item>Footer height := pageMargin.Bottom - Margin.Bottom</item>
        /// </list>
        /// </remarks>
        public abstract Visual GetHeader(int pageNumber, Thickness pageMargin, DocumentPaginator paginator);
        /// <summary>Gets the footer visual for the specified page.</summary>
        /// <param name="pageNumber">
        /// The current page number. The first page gets the page number 0 (zero).
        /// If a page footer should display the page number then this parameter must 
        /// be increased by one.
        /// </param>
        /// <param name="pageMargin">
        /// The page's size minus any scaling. This parameter is used 
        /// for proper header placement in the scale to fit mode.
        /// </param>
        /// <param name="paginator">
        /// The <see cref="DocumentPaginator"/> this PageSetup is used for.
        /// This parameter can be used for evaluation of the paginator's content.
        /// </param>
        /// <returns>The page footer or null (for none).</returns>
        /// <remarks>
        /// <para>
        /// The specified footer's size will be the specified size margin.
        /// </para>
        /// <para>
        /// You can dynamically get the header and footer visual bounds evaluating <paramref name="pageMargin"/>
        /// in correlation with the <see cref="Size"/> and the <see cref="Margin"/> properties.
        /// See <see cref="GetHeader(int,Thickness,DocumentPaginator)">
        /// GetHeader</see>
        /// for more.
        /// </para>
        /// </remarks>
        public abstract Visual GetFooter(int pageNumber, Thickness pageMargin, DocumentPaginator paginator);
        #endregion


        #region virtual properties

        /// <summary>Gets or sets the size of the printed page.</summary>
        /// <value>Its Width and Height must be positive.</value>
        /// <exception cref="System.ArgumentException">The value's Width or Height is not positive.</exception>
        /// <exception cref="System.ArgumentException">The size doesn't contain the margin.</exception>
        /// <remarks>Default page size is <see cref="DefaultSize"/>.</remarks>
        public Size Size
        {
            get { return this.size; }
            set
            {
                // Written as !(x > 0) so that NaN, which fails every comparison, is rejected along
                // with zero and negative values.
                if (!(value.Width > 0) || !(value.Height > 0))
                    throw new ArgumentException(Messages.InvalidPageSize);
                // The new size must at least hold the current margins. With the default 50 on each
                // side, a width or height below 100 is rejected.
                if (value.Width < margin.Left + margin.Right || value.Height < margin.Top + margin.Bottom)
                    throw new ArgumentException(Messages.InvalidPageSizeMargin);
                // Assigned before notifying, so handlers read the new value.
                this.size = value;
                OnPropertyChanged("Size");
            }
        }


        /// <summary>Gets or sets the printer margin, e.g. header and footer measure.</summary>
        /// <value>No side of the printer margin may be negative.</value>
        /// <exception cref="System.ArgumentException">A side of the value is negative.</exception>
        /// <exception cref="System.ArgumentException">Page size minus margin is not positive.</exception>
        /// <remarks>Default margin is <see cref="DefaultMargin"/>.</remarks>
        public Thickness Margin
        {
            get { return this.margin; }
            set
            {
                // NaN sides pass this check but fail the next one, since any sum with NaN is never
                // less than the size.
                if (value.Left < 0 || value.Right < 0 || value.Top < 0 || value.Bottom < 0)
                    throw new ArgumentException(Messages.InvalidMargin);
                // The margins must leave a strictly positive printable area. For example, on a
                // width of 793.7, Left + Right of 793.7 or more is rejected.
                if (!(value.Left + value.Right < size.Width) || !(value.Top + value.Bottom < size.Height))
                    throw new ArgumentException(Messages.InvalidMarginPageSize);
                this.margin = value;
                OnPropertyChanged("Margin");
            }
        }

        /// <summary>Gets or sets a value that indicates whether the printout should fit onto a page.</summary>
        /// <value>
        /// True if scaling should be done to fit the printed area on the printed page.
        /// That is, if printing larger than the paper size the image gets scaled down to fit.
        /// The image will not be scaled up to fit a larger page size.
        /// </value>
        /// <remarks>
        /// <para>
        /// All content printed in scale to fit mode will scale identical within one print.
        /// </para>
        /// <para>
        /// It is not recommended to rely on exact page size or print ticket settings for printer device
        /// because the printed content will scale to fit. E.g. the actually printed page size may differ
        /// from either the specified page size or a printer device's default or initial print ticket.
        /// At best the parts printed outside the real printer margin may get by scaling.
        /// </para>
        /// </remarks>
        public bool ScaleFit
        {
            get { return scaleFit; }
            set
            {
                // No range applies to a flag. The event is raised on every set, even when the
                // value is unchanged, as with Size and Margin.
                scaleFit = value;
                OnPropertyChanged("ScaleFit");
            }
        }
        #endregion


        #region public ISerializable members
        /// <summary>Converts the object into an autonomous format.</summary>
        /// <param name="info">The SerializationInfo object.</param>
        /// <param name="context">The StreamingContext object.</param>
        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // Derived classes overriding this must keep these six entries so the deserialization
            // constructor can read them back.
            info.AddValue("Size", size);
            info.AddValue("Margin-Left", margin.Left);
            info.AddValue("Margin-Top", margin.Top);
            info.AddValue("Margin-Right", margin.Right);
            info.AddValue("Margin-Bottom", margin.Bottom);
            info.AddValue("ScaleFit", scaleFit);
        }
        #endregion


        /// <summary>Raises the <see cref="PropertyChanged"/> event.</summary>
        /// <param name="propertyName">
        /// The name of the changed property. For example "Title" or "MainContent".
        /// </param>
        protected void OnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Raises the <see cref="PropertyChanged"/> event.</summary>
        /// <param name="e">A <see cref="PropertyChangedEventArgs"/> containing the event data.</param>
        protected internal virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The field is passed as it stands at this moment, so a handler added or removed later
            // does not affect this raise.
            Event.Raise(this.propertyChanged, this, e);
        }
    }
}
