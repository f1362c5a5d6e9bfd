/*
 * Customizes the output panel's view model. The constructor replaces the row factory so that each
 * message becomes a MyOutputGridRecord, and unlike the error view it sets no images.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Events;
using ALVATRO.ToolPattern.Localization;
using JaldaVex.Utility.FeedbackZone;

namespace JaldaVex.Sample.FeedbackZone.Presentation
{
    class MyOutputModelView : OutputModelView
    {
        public MyOutputModelView(IEventBroker eventBroker, ILocalizationProvider localizationProvider)
            : base(eventBroker, localizationProvider)
        {
            //Choose more appropriate classes to display output rows in the panel
            this.TheGridRecordDelegate = (Category, Message, Context, Token) => new MyOutputGridRecord(Category, Message, Context, Token);
        }

        public override EventArgs PrepareGotoSourceArgs(Int32 recordIndex)
        {
            // The go-to-source event uses the raw message, context and token of the line at
            // recordIndex, which must be a valid index into MessageLines.
            return new GotoSourceEventArgs(this.MessageLines[recordIndex].GetRawMessage(), this.MessageLines[recordIndex].Context, this.MessageLines[recordIndex].Token);
        }
    }
}
