/*
 * User control that shows a product set through the Product dependency property and exposes
 * read-only facts derived from it for its XAML bindings. A non-null Product change fills Header
 * and ToolTip from Reference when they are unset or were filled that way before, then raises
 * PropertyChanged for the derived properties so bindings re-read them. UseAlternativeReference
 * selects which reference string Reference returns, and changing it rewrites ToolTip. The
 * datasheet command hands the product's datasheet file and page to PDFDatasheetService.
 */
namespace MELSALIO.Common.CustomControls
{
	using System;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using MELSALIO.Common.Interface.Product;
	using MELSALIO.Common.Utilities;

	public partial class ProductDesignationView : UserControl, INotifyPropertyChanged
	{
		#region DependencyProperties

		public static readonly DependencyProperty ProductProperty = DependencyProperty.Register("Product", typeof(IProduct), typeof(ProductDesignationView), new FrameworkPropertyMetadata(null, OnProductPropertyChanged));

		public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(ProductDesignationView), new FrameworkPropertyMetadata(null));

		public static readonly DependencyProperty UseAlternativeReferenceProperty = DependencyProperty.Register("UseAlternativeReference", typeof(bool), typeof(ProductDesignationView), new FrameworkPropertyMetadata(false, OnUseAlternativeReferencePropertyChanged));

		/// <summary>
		/// True once Header was filled from Reference; from then on every later product overwrites
		/// Header, while a Header set by the caller before the first product is left alone.
		/// </summary>
		private bool _useDefaultHeader;
		/// <summary>
		/// Same rule as _useDefaultHeader, applied to ToolTip.
		/// </summary>
		private bool _useDefaultToolTip;

		/// <summary>
		/// OnProductPropertyChanged
		/// </summary>
		/// <param name="dependencyObject">The dependency object.</param>
		/// <param name="argument">The argument.</param>
		private static void OnProductPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs argument)
		{
			(dependencyObject as ProductDesignationView).OnProductPropertyChanged(argument);
		}

		private static void OnUseAlternativeReferencePropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs argument)
		{
			(dependencyObject as ProductDesignationView).OnUseAlternativeReferencePropertyChanged(argument);
		}

		#endregion DependencyProperties

		/// <summary>
		/// Initializes a new instance of the ProductDesignation class.
		/// </summary>
		public ProductDesignationView()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// OnPropertyChanged
		/// </summary>
		/// <param name="argument">The argument.</param>
		private void OnUseAlternativeReferencePropertyChanged(DependencyPropertyChangedEventArgs argument)
		{
			// ToolTip is rewritten here whatever _useDefaultToolTip says, and Header keeps its
			// current text; Reference now reads RuggedizedReference or Reference according to the
			// new flag.
			ToolTip = Reference;
			this.InvalidateProperty(ToolTipProperty);
		}

		/// <summary>
		/// OnPropertyChanged
		/// </summary>
		/// <param name="argument">The argument.</param>
		private void OnProductPropertyChanged(DependencyPropertyChangedEventArgs argument)
		{
			// Update Header only if you are using default value
			if (argument.NewValue == null)
			{
				// Setting Product to null keeps the previous Header and ToolTip and raises no
				// notifications, so bindings to the derived properties are not told to refresh.
				return;
			}

			if (Header == null || _useDefaultHeader)
			{
				// The header set here from Reference is refreshed on every product change.
				this.GetBindingExpression(HeaderProperty);
				Header = Reference;
				_useDefaultHeader = true;
			}

			// Update ToolTip only if you are using default value
			if (ToolTip == null || _useDefaultToolTip)
			{
				ToolTip = Reference;
				_useDefaultToolTip = true;
			}

			// Property dependent of others
			RaisePropertyChanged("HasHardwareVersion");
			RaisePropertyChanged("HasSoftwareVersion");
			RaisePropertyChanged("HasDatasheet");
			RaisePropertyChanged("HasPicture");
			RaisePropertyChanged("ComputedHardwareVersion");
			RaisePropertyChanged("ComputedSoftwareVersion");
		}

		#region IProductProperties

		public bool HasDatasheet
		{
			get
			{
				if (Product == null)
				{
					return false;
				}

				return !string.IsNullOrWhiteSpace(Product.DatasheetFileName);
			}
		}

		public bool HasHardwareVersion
		{
			get
			{
				if (Product == null)
				{
					return false;
				}

				// Also true when the product carries a property named Version, which
				// ComputedHardwareVersion prefers over HardwareVersion.
				return !string.IsNullOrWhiteSpace(Product.HardwareVersion) || Product.HasProperty("Version");
			}
		}

		public bool HasSoftwareVersion
		{
			get
			{
				if (Product == null)
				{
					return false;
				}

				return !string.IsNullOrWhiteSpace(Product.SoftwareVersion);
			}
		}

		public bool HasPicture
		{
			get
			{
				if (Product == null)
				{
					return false;
				}

				return !string.IsNullOrWhiteSpace(Product.Image);
			}
		}

		public string ComputedHardwareVersion
		{
			get
			{
				if (Product == null)
				{
					return null;
				}

				string result = null;
				// Example: HardwareVersion "A" with a Version property of "B" yields "B"; without
				// that property it yields "A".
				if (Product.TryGetPropertyValue("Version", out result))
				{
					return result;
				}

				return Product.HardwareVersion;
			}
		}

		public string ComputedSoftwareVersion
		{
			get
			{
				if (Product == null)
				{
					return null;
				}

				return Product.SoftwareVersion;
			}
		}

		public string Reference
		{
			get
			{
				if (Product == null)
				{
					return null;
				}

				// Reference raises no change notification of its own; Header and ToolTip hold
				// copies of its value taken when the change callbacks run.
				if (UseAlternativeReference)
				{
					return Product.RuggedizedReference;
				}

				return Product.Reference;
			}
		}

		public IProduct Product
		{
			get
			{
				return (IProduct)GetValue(ProductProperty);
			}
			set
			{
				SetValue(ProductProperty, value);
			}
		}

		public object Header
		{
			get
			{
				return GetValue(HeaderProperty);
			}
			set
			{
				SetValue(HeaderProperty, value);
			}
		}

		public bool UseAlternativeReference
		{
			get
			{
				return (bool)GetValue(UseAlternativeReferenceProperty);
			}
			set
			{
				SetValue(UseAlternativeReferenceProperty, value);
			}
		}
		#endregion IProduct

		#region Command

		private void SeeDatasheet()
		{
			PDFDatasheetService service = new PDFDatasheetService();
			service.ShowDatasheet(Product.DatasheetFileName, Product.DatasheetPageNumber);
		}

		private bool CanSeeDatasheet()
		{
			// Always true, so the command stays enabled even when HasDatasheet is false.
			return true;
		}

		public ICommand SeeDatasheetCommand
		{
			get
			{
				// A new command object is built on every read of the property.
				return new RelayCommandWithNoParam(() => SeeDatasheet(), () => CanSeeDatasheet());
			}
		}

		#endregion Command

		#region INotifyPropertyChanged

		///<summary>
		///Raised when a property on this object has a new value.
		///</summary>
		public event PropertyChangedEventHandler PropertyChanged;

		///<summary>
		///Raises this object's PropertyChanged event.
		///</summary>
		///<param name="name">The property that has a new value.</param>
		private void RaisePropertyChanged(string name)
		{
			// Copying the handler into a local means a subscriber removed between the null test
			// and the call cannot cause a null invocation.
			PropertyChangedEventHandler handler = this.PropertyChanged;
			if (handler != null)
			{
				var eventArgs = new PropertyChangedEventArgs(name);
				handler(this, eventArgs);
			}
		}
		#endregion INotifyPropertyChanged
	}
}
