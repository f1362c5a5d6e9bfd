/*
 * Shows a page setup converted from device-independent units to millimetres and lets the user edit
 * it through plain properties. On OK it builds a fresh DefaultPageSetup from those values,
 * converting them back to units. The page setup's setters check the values. An ArgumentException
 * from them becomes the Error text and the dialog stays open; otherwise the controller saves the
 * new setup and Closed is raised. Load is what fills the fields; without it they all stay zero.
 */
namespace ALVATRO.Framework.Printing.Presentation
{
   using System;
   using System.Windows;

   using ALVATRO.ToolPattern.Presentation;
   using ALVATRO.ToolPattern.Presentation.ViewModels;
   using ALVATRO.ToolPattern.Presentation.Dialogs;
   using ALVATRO.ToolPattern.Presentation.Commands;

   /// <summary>
   /// Edits a page setup in millimetres: paper size, margins and scale to fit. OK saves it
   /// through the controller and closes; a value the page setup refuses is shown in
   /// <see cref="Error"/> and the dialog stays open.
   /// </summary>
   public class PageSetupViewModel :
      ViewModel<IPageSetupController>,
      IDialogViewModel
   {
      /// <summary>
      /// Device-independent units (1/96 inch) per millimetre.
      /// </summary>
      private const Double UnitsPerMillimetre = 96.0 / 25.4;

      /// <summary>
      /// The backing fields hold millimetres and are only converted to units in Load and OnOk, so
      /// typing a value checks nothing until OK.
      /// </summary>
      private Double pageWidth;
      private Double pageHeight;
      private Double marginLeft;
      private Double marginTop;
      private Double marginRight;
      private Double marginBottom;
      private Boolean scaleFit;
      private String error;

      public Double PageWidth
      {
         get { return pageWidth; }
         set { pageWidth = value; OnPropertyChanged(nameof(PageWidth)); }
      }

      public Double PageHeight
      {
         get { return pageHeight; }
         set { pageHeight = value; OnPropertyChanged(nameof(PageHeight)); }
      }

      public Double MarginLeft
      {
         get { return marginLeft; }
         set { marginLeft = value; OnPropertyChanged(nameof(MarginLeft)); }
      }

      public Double MarginTop
      {
         get { return marginTop; }
         set { marginTop = value; OnPropertyChanged(nameof(MarginTop)); }
      }

      public Double MarginRight
      {
         get { return marginRight; }
         set { marginRight = value; OnPropertyChanged(nameof(MarginRight)); }
      }

      public Double MarginBottom
      {
         get { return marginBottom; }
         set { marginBottom = value; OnPropertyChanged(nameof(MarginBottom)); }
      }

      public Boolean ScaleFit
      {
         get { return scaleFit; }
         set { scaleFit = value; OnPropertyChanged(nameof(ScaleFit)); }
      }

      public String Error
      {
         get { return error; }
         private set { error = value; OnPropertyChanged(nameof(Error)); }
      }

      public event EventHandler Closed;

      public PageSetupViewModel(IPageSetupController controller)
         : base(controller)
      {
         Initialize();
      }

      protected override void InitializeComponent()
      {
         base.InitializeComponent();

         Commands.Add("Ok",     CommandModelFactory.Create<Object>(OnOk));
         Commands.Add("Cancel", CommandModelFactory.Create<Object>(OnCancel));
      }

      /// <summary>
      /// Shows the values of <paramref name="pageSetup"/>.
      /// </summary>
      internal void Load(DefaultPageSetup pageSetup)
      {
         // Dividing by UnitsPerMillimetre turns units into millimetres: a width of about 793.7
         // units becomes 793.7 / 3.7795 ≈ 210 mm.
         PageWidth    = pageSetup.Size.Width     / UnitsPerMillimetre;
         PageHeight   = pageSetup.Size.Height    / UnitsPerMillimetre;
         MarginLeft   = pageSetup.Margin.Left    / UnitsPerMillimetre;
         MarginTop    = pageSetup.Margin.Top     / UnitsPerMillimetre;
         MarginRight  = pageSetup.Margin.Right   / UnitsPerMillimetre;
         MarginBottom = pageSetup.Margin.Bottom  / UnitsPerMillimetre;
         ScaleFit     = pageSetup.ScaleFit;
         // Clears any message left from an earlier refused OK.
         Error        = null;
      }

      private void OnOk(Object sender, ExecutedEventArgs<Object> e)
      {
         // A fresh setup is filled, so a refused value leaves both the loaded setup and
         // DefaultPageSetup.Default untouched.
         var pageSetup = new DefaultPageSetup();

         try
         {
            // The page setup checks the values: positive size, margins that leave a printable area.
            pageSetup.Margin   = new Thickness(0);
            // The margin is zeroed just before this so the new size is not checked against a
            // leftover margin; here 210 mm wide becomes 210 × 3.7795 ≈ 793.7 units.
            pageSetup.Size     = new Size(PageWidth * UnitsPerMillimetre, PageHeight * UnitsPerMillimetre);
            pageSetup.Margin   = new Thickness(MarginLeft * UnitsPerMillimetre, MarginTop * UnitsPerMillimetre, MarginRight * UnitsPerMillimetre, MarginBottom * UnitsPerMillimetre);
            pageSetup.ScaleFit = ScaleFit;
         }
         catch (ArgumentException exception)
         {
            // Only ArgumentException is caught; its message is shown and the dialog stays open
            // with the user's values.
            Error = exception.Message;
            return;
         }

         // Save copies the values into the shared default setup and raises PageSetupChanged before
         // the dialog closes.
         Controller.Save(pageSetup);
         Close();
      }

      private void OnCancel(Object sender, ExecutedEventArgs<Object> e)
      {
         Close();
      }

      public Boolean Close()
      {
         // Close only raises Closed and always returns true, so it never refuses to close.
         Closed?.Invoke(this, EventArgs.Empty);
         return true;
      }
   }
}
