/*
 * Popup that shows a product set through the Product dependency property, with the same derived
 * read-only properties as ProductDesignationView but no header or tooltip handling. A non-null
 * Product change raises PropertyChanged for the derived properties so bindings re-read them, and
 * the datasheet command passes the product's datasheet file and page to PDFDatasheetService.
 */
namespace MELSALIO.Common.CustomControls
{
	using System;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Controls.Primitives;
	using System.Windows.Input;
	using MELSALIO.Common.Interface.Product;
	using MELSALIO.Common.Utilities;

	/// <summary>
	/// Interaction logic for ProductPopup.xaml
	/// </summary>
	public partial class ProductPopup : Popup, INotifyPropertyChanged
	{
		#region DependencyProperties

		public static readonly DependencyProperty ProductProperty = DependencyProperty.Register("Product", typeof(IProduct), typeof(ProductPopup), new FrameworkPropertyMetadata(null, OnProductPropertyChanged));

		#region INotifyPropertyChanged

		///<summary>
		///Raised when a property on this object has a new value.
		///</summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion INotifyPropertyChanged

		/// <summary>
		/// Initializes a new instance of the ProductPopup class.
		/// </summary>
		public ProductPopup()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// OnProductPropertyChanged
		/// </summary>
		/// <param name="dependencyObject">The dependency object.</param>
		/// <param name="argument">The argument.</param>
		private static void OnProductPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs argument)
		{
			(dependencyObject as ProductPopup).OnProductPropertyChanged(argument);
		}

		/// <summary>
		/// OnPropertyChanged
		/// </summary>
		/// <param name="argument">The argument.</param>
		private void OnProductPropertyChanged(DependencyPropertyChangedEventArgs argument)
		{
			// Property dependent of others
			if (argument.NewValue == null)
			{
				// A null Product raises no notifications, so bindings keep the values computed for
				// the previous product.
				return;
			}

			RaisePropertyChanged("HasHardwareVersion");
			RaisePropertyChanged("HasSoftwareVersion");
			RaisePropertyChanged("HasDatasheet");
			RaisePropertyChanged("HasPicture");
			RaisePropertyChanged("ComputedHardwareVersion");
			RaisePropertyChanged("ComputedSoftwareVersion");
		}

		///<summary>
		///Raises this object's PropertyChanged event.
		///</summary>
		///<param name="propertyName">The property that has a new value.</param>
		public void RaisePropertyChanged(string propertyName)
		{
			// Public, so code outside the popup can also ask bindings to re-read a property by
			// name.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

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

				// True when HardwareVersion is non-blank or the product has a Version property,
				// matching ComputedHardwareVersion, which returns that property's value first.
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
				// The Version property wins: HardwareVersion "A" with Version "B" returns "B".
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
				// Unlike the other getters this has no null check, so Product must be set before
				// it is read; it ignores any alternative reference.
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

		#endregion DependencyProperties

		#region Command

		private void SeeDatasheet()
		{
			PDFDatasheetService service = new PDFDatasheetService();
			service.ShowDatasheet(Product.DatasheetFileName, Product.DatasheetPageNumber);
		}

		private bool CanSeeDatasheet()
		{
			// Always true, so the command is enabled regardless of HasDatasheet.
			return true;
		}

		public ICommand SeeDatasheetCommand
		{
			get
			{
				// Each read of SeeDatasheetCommand builds a new command; SeeDatasheet reads
				// Product when executed, so it uses the product current at that moment.
				return new RelayCommandWithNoParam(() => SeeDatasheet(), () => CanSeeDatasheet());
			}
		}

		#endregion Command
	}
}
