/*
 * Builds an output-grid row whose Message is one readable line flattened from an XML feedback
 * message. The constructor decodes the text right after handing it to the base class. MatchSearch
 * then checks a term against that line, ignoring case under the current culture.
 */
using JaldaVex.Business;
using JaldaVex.Utility.FeedbackZone;
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace JaldaVex.Sample.FeedbackZone.Presentation
{
	internal class MyOutputGridRecord : GridRecord
	{
		#region Private Variables

		private string _Message;

		#endregion

		#region Public Properties

		public string Message
		{
			get { return _Message; }
			set { _Message = value; }
		}
		#endregion

		public MyOutputGridRecord(string Category, string RawMessage, object context, int token)
		: base(Category, RawMessage, context, token)
		{
			DecodeRawMessage(RawMessage);
		}

		public override bool MatchSearch(string target)
		{
			// A null or empty term never matches.
			if (String.IsNullOrEmpty(target)) return false;

			if (-1 != Message.IndexOf(target, StringComparison.CurrentCultureIgnoreCase)) return true;

			return false;
		}

		private void DecodeRawMessage(string rawMessage)
		{
			// Parse the raw message
			XmlDocument feedbackToDecode = new XmlDocument();
			// A null resolver keeps the load from fetching external resources.
			feedbackToDecode.XmlResolver = null;
			StringReader stringReader = new StringReader(rawMessage);
			StringBuilder strBuild=new StringBuilder();
					
			try
			{
				feedbackToDecode.Load(stringReader);
			}
			catch (XmlException err)
			{
				throw new Exception("Error while decoding message", err);
			}

			// The line starts with the first Message element's text and throws if none exists.
			strBuild.Append(feedbackToDecode.GetElementsByTagName(FeedbackTags.Message)[0].InnerText);

			// Now the TargetListItem
			XmlNodeList navigationPoints = feedbackToDecode.GetElementsByTagName(FeedbackTags.NavigationPoint);
			// More than one navigation point throws; with none, the line is just the message.
			if (navigationPoints.Count > 1)
				throw new Exception("Oops too many navigationPoints in message: " + rawMessage);
			else if (navigationPoints.Count == 1)
			{
				XmlNodeList attributes = navigationPoints[0].ChildNodes[0].ChildNodes;
				// " in " is added only when there are attributes to list.
				if(attributes.Count>0)
					strBuild.Append(" in ");

				foreach (XmlNode item in attributes)
				{
					// Each child adds its first attribute's value, a colon, and its text. For
					// example, "Failed" with one child "Row" holding "3" gives "Failed in Row: 3
					// ", ending in a trailing space.
					strBuild.Append(item.Attributes[0].Value);
					strBuild.Append(": ");
					strBuild.Append(item.InnerText);
					strBuild.Append(" ");
				}
			}

			Message = strBuild.ToString();
		}	
	}
}
