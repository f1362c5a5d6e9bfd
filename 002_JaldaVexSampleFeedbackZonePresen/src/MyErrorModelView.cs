/*
 * Customizes the error panel's view model. The constructor replaces the row factory so that each
 * category, message, context and token becomes a MyErrorGridRecord. It then runs SetImages through
 * UIDispatcher.Current, which copies the error, warning and information images from
 * MyErrorGridRecord's static members.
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
    class MyErrorModelView : ErrorModelView
    {
        public static String PanelName = "panel";

        public MyErrorModelView(IEventBroker eventBroker, ILocalizationProvider localizationProvider)
            : base(eventBroker, localizationProvider)
        {
            //Choose more appropriate classes to display error rows in the panel
            this.TheGridRecordDelegate = (Category, Message, Context, Token) => new MyErrorGridRecord(Category, Message, Context, Token);
            //at UI level, set images
            UIDispatcher.Current.Invoke(new Action(() => { SetImages(); }));
        }

        private void SetImages()
        {
            this.ErrorImage = MyErrorGridRecord.ErrorImage;
            this.WarningImage = MyErrorGridRecord.WarningImage;
            this.InformationImage = MyErrorGridRecord.InformationImage;
        }

        public override EventArgs PrepareGotoSourceArgs(Int32 recordIndex)
        {
            // recordIndex must lie within MessageLines. The event carries that line's raw message
            // rather than its displayed text, together with its context and token.
            return new GotoSourceEventArgs(this.MessageLines[recordIndex].GetRawMessage(), this.MessageLines[recordIndex].Context, this.MessageLines[recordIndex].Token);
        }
    }
}
