/*
 * Declares a zoom value with change notification, limit, neutral and step values, preset tables,
 * and zoom-in and zoom-out operations.
 */
using System;
using System.Collections.Generic;

namespace JaldaVex.Presentation.ViewModels
{
    public interface IZoomContext
    {
        int ZoomValue { get; set; }
        event EventHandler ZoomChanged;
        int Minimum { get; }
        int Maximum { get; }
        int Neutral { get; }
        int Increment { get; }
        Dictionary<string, int>[] PredefinedValues { get; set; }

        void ZoomIn();
        void ZoomOut();
    }
}
