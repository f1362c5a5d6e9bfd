/*
 * Builds one error-grid row from an XML feedback message. The constructor passes the raw text to
 * the base class, then DecodeRawMessage parses it and stamps the row with the next value of the
 * shared ErrorModelView.ErrorSequenceNumber counter. It keeps the message text and, from a single
 * navigation point, the text of the child whose name attribute equals MyErrorModelView.PanelName.
 * The category string then picks one of three shared static images. MatchSearch tests a search
 * term against the decoded message and origin name.
 */
using JaldaVex.Business;
using JaldaVex.Utility.FeedbackZone;
using System;
using System.IO;
using System.Windows.Media.Imaging;
using System.Xml;

namespace JaldaVex.Sample.FeedbackZone.Presentation
{
	internal class MyErrorGridRecord : GridRecord
	{
		#region Private Variables

		private BitmapImage _CategoryImage;

		private int _ErrorNumber;

		private string _Message;

		private string _OriginTargetName;

		#endregion

		#region Public Variables

		/// <summary>
		/// These images are static, so every row of a category shares one instance.
		/// </summary>
		public static BitmapImage ErrorImage = new BitmapImage(new Uri("pack://application:,,,/JaldaVex.Workbench.Resources;component/Resources/Misc/eventlogError.png_", UriKind.Absolute));

		public static BitmapImage WarningImage = new BitmapImage(new Uri("pack://application:,,,/JaldaVex.Workbench.Resources;component/Resources/Misc/eventLogWarn.png_", UriKind.Absolute));

		public static BitmapImage InformationImage = new BitmapImage(new Uri("pack://application:,,,/JaldaVex.Workbench.Resources;component/Resources/Misc/eventLogInfo.png_", UriKind.Absolute));

		#endregion

		#region Public Properties
		public BitmapImage CategoryImage
		{
			get { return _CategoryImage; }
			set { _CategoryImage = value; }
		}

		public int ErrorNumber
		{
			get { return _ErrorNumber; }
			set { _ErrorNumber = value; }
		}

		public string Message
		{
			get { return _Message; }
			set { _Message = value; }
		}

		public string OriginTargetName
		{
			get { return _OriginTargetName; }
			set { _OriginTargetName = value; }
		}
		#endregion

		/// <summary>
		/// Decoding runs before the image choice, so a parse failure throws out of the constructor.
		/// A category matching none of the three leaves CategoryImage null.
		/// </summary>
		public MyErrorGridRecord(string Category, string RawMessage, object context, int token)
			: base(Category, RawMessage, context, token)
		{
			DecodeRawMessage(RawMessage);

			if (FeedbackCategory.Error.Equals(Category))
			{
				CategoryImage = ErrorImage;
			}
			else if (FeedbackCategory.Warning.Equals(Category))
			{
				CategoryImage = WarningImage;
			}
			else if (FeedbackCategory.Information.Equals(Category))
			{
				CategoryImage = InformationImage;
			}

			this.Category = Category;
		}

		public override bool MatchSearch(string target)
		{
			// A null or empty term matches nothing rather than everything.
			if (String.IsNullOrEmpty(target)) return false;

			if (-1 != Message.IndexOf(target, StringComparison.CurrentCultureIgnoreCase)) return true;

			// A row with no origin name can match only on its message.
			if (OriginTargetName == null || -1 == OriginTargetName.IndexOf(target, StringComparison.CurrentCultureIgnoreCase)) return false;

			return true;
		}

		private void DecodeRawMessage(string rawMessage)
		{
			// The shared counter is read and then incremented: if it holds 5, this row gets 5 and
			// the next row gets 6.
			int value = ErrorModelView.ErrorSequenceNumber;
			ErrorModelView.ErrorSequenceNumber = value + 1;
			ErrorNumber = value;

			// Parse the raw message and load up the error grid
			XmlDocument feedbackToDecode = new XmlDocument();
			// A null resolver stops the load from fetching any external resources the XML refers
			// to.
			feedbackToDecode.XmlResolver = null;
			StringReader stringReader = new StringReader(rawMessage);
			try
			{
				feedbackToDecode.Load(stringReader);
			}
			catch (XmlException err)
			{
				throw new Exception("Error while decoding message", err);
			}
			// Only the first Message element is used, and indexing [0] throws if there is none.
			Message = feedbackToDecode.GetElementsByTagName(FeedbackTags.Message)[0].InnerText;

			// Now the TargetListItem
			XmlNodeList navigationPoints = feedbackToDecode.GetElementsByTagName(FeedbackTags.NavigationPoint);
			// With no navigation point, OriginTargetName stays null; more than one throws.
			if (navigationPoints.Count > 1)
				throw new Exception("Oops too many navigationPoints in message: " + rawMessage);
			else if (navigationPoints.Count == 1)
			{
				// Every child of the navigation point's first child must carry the name attribute.
				// If several match, the last one wins.
				XmlNodeList attributes = navigationPoints[0].ChildNodes[0].ChildNodes;
				foreach (XmlNode item in attributes)
				{
					var nameAttribute = item.Attributes.GetNamedItem(FeedbackTags.AttributeName);

					if (nameAttribute.Value.Equals(MyErrorModelView.PanelName))
						OriginTargetName = item.InnerText;
				}
			}
		}
	}
}
