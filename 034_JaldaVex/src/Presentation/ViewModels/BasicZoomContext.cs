/*
 * Keeps an integer zoom level and a 0–1000 slider position in step by mapping between them in two
 * linear halves: slider 0–500 covers Minimum to Neutral, and 500–1000 covers Neutral to Maximum.
 * Setting either property clamps the value, updates the other one, and raises PropertyChanged for
 * both plus ZoomChanged. The constructor works out the slider position of each large-increment
 * zoom stop and the slider widths of one large and one small step. SliderValue uses these to
 * recognise step moves and snap them to stops or to whole small increments. ZoomIn and ZoomOut go
 * through ZoomValue to the neighbouring multiple of the large increment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using JaldaVex.Business.Interfaces;
using ALVATRO.ToolPattern;

namespace JaldaVex.Presentation.ViewModels
{
   public class BasicZoomContext : IZoomContext, INotifyPropertyChanged
   {
      #region fields
      private int zoomValue;
      private double sliderValue;

      private int minimum;
      private int maximum;
      private int neutral;
      private int largeIncrement;

      private int numberStops;
      /// <summary>
      /// stops[i] is the slider position of zoom Minimum + i × largeIncrement, filled once in the
      /// constructor.
      /// </summary>
      private double[] stops;

      private double sliderMin;
      private double sliderMax;
      private double sliderMiddle;
      private double sliderLargeChange;
      private double sliderSmallChange;
      /// <summary>
      /// Slider distance of one small zoom increment above and below the middle; the two halves can
      /// scale differently.
      /// </summary>
      private double sliderSmallChangeHigh;
      private double sliderSmallChangeLow;
      private Dictionary<string, int>[] predefinedValues;
      #endregion

      #region events
      public event PropertyChangedEventHandler PropertyChanged;

      #endregion
      #region properties
      #region IZoomRibbonControlContext Members

      public int Minimum
      {
         get { return minimum; }
      }

      public int Maximum
      {
         get { return maximum; }
      }

      public int Neutral
      {
         get { return neutral; }
      }

      /// <summary>
      /// Reports the large increment; the small increment is only used in the constructor.
      /// </summary>
      public int Increment
      {
         get { return largeIncrement; }
      }

      public double SliderLargeChange
      {
         get { return sliderLargeChange; }
      }

      public double SliderSmallChange
      {
         get { return sliderSmallChange; }
      }

      public int ZoomValue
      {
         get
         {
            return zoomValue;
         }
         set
         {
            // The value is clamped to Minimum..Maximum first, so a set that clamps to the current
            // zoom raises nothing.
            int coercedValue = coerceZoomValue(value);
            if (zoomValue != coercedValue)
            {
               zoomValue = coercedValue;

               FirePropertyChanged(JaldaVexConstants.Property.ZoomValue);

               sliderValue = SliderFromZoom(coercedValue);
               FirePropertyChanged(JaldaVexConstants.Property.SliderValue);

               fireZoomChanged();
            }
         }
      }

      public double SliderValue
      {
         get { return sliderValue; }

         set
         {
            // The coerced value is classified by its distance from the current position. About one
            // large change snaps to a stop, about one small change moves by one small zoom
            // increment, and anything else is taken as it is.
            if (sliderValue != value)
            {
               value = coerceSliderValue(value);
               if (Math.Abs(value - sliderValue - sliderLargeChange) < 0.01)
               {
                  // With Minimum 0, Maximum 200, Neutral 100 and largeIncrement 20, stops lie
                  // every 100 slider units. From slider 300 (zoom 60), a +100 step gives nextStop
                  // 3 and snaps to stops[4], which is 400.
                  int nextStop = (ZoomFromSlider(sliderValue) - minimum) / largeIncrement;
                  if (nextStop < stops.Length)
                  {
                     sliderValue = stops[nextStop + 1];
                  }
               }
               else if (Math.Abs(sliderValue - value - sliderLargeChange) < 0.01)
               {
                  int previousStop = (ZoomFromSlider(sliderValue) - minimum) / largeIncrement;
                  if (previousStop != 0)
                  {
                     // Snaps to the stop below the current position: from 350 (zoom 70) it goes to
                     // stops[3] = 300, and from exactly 300 it goes to stops[2] = 200. A
                     // previousStop of 0 leaves the slider where it is.
                     if (stops[previousStop] < sliderValue)
                     {
                        sliderValue = stops[previousStop];

                     }
                     else
                     {
                        sliderValue = stops[previousStop - 1];
                     }
                  }
               }
               else if (Math.Abs(value - sliderValue - sliderSmallChange) < 0.01)
               {
                  // At exactly the middle, a step up uses the upper-half width (>=) and a step
                  // down uses the lower-half width (>), matching the half each step lands in.
                  if (sliderValue >= sliderMiddle)
                  {
                     sliderValue = sliderValue + sliderSmallChangeHigh;
                  }
                  else
                  {
                     sliderValue = sliderValue + sliderSmallChangeLow;
                  }
               }
               else if (Math.Abs(sliderValue - value - sliderSmallChange) < 0.01)
               {
                  if (sliderValue > sliderMiddle)
                  {
                     sliderValue = sliderValue - sliderSmallChangeHigh;
                  }
                  else
                  {
                     sliderValue = sliderValue - sliderSmallChangeLow;
                  }
               }
               else
               {
                  sliderValue = value;
               }
               FirePropertyChanged(JaldaVexConstants.Property.SliderValue);

               // The zoom is re-derived from the stored slider, so rounding can leave the slider
               // between zoom values.
               zoomValue = ZoomFromSlider(sliderValue);
               FirePropertyChanged(JaldaVexConstants.Property.ZoomValue);

               fireZoomChanged();
            }
         }
      }

      public Dictionary<string, int>[] PredefinedValues
      {
         get
         {
            return predefinedValues;
         }

         set
         {
            // Reference comparison: assigning the same array again raises nothing, even if its
            // contents have changed.
            if (predefinedValues != value)
            {
               predefinedValues = value;
               FirePropertyChanged(JaldaVexConstants.Property.PredefinedValues);
            }
         }
      }

      private void FirePropertyChanged(string propertyName)
      {
         if (PropertyChanged != null)
         {
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
         }
      }

      #endregion

      #endregion
      #region IZoomContext Members

      public event EventHandler ZoomChanged;

      private void fireZoomChanged()
      {
         if (ZoomChanged != null)
         {
            // Raised with null event data. The two PropertyChanged calls after it mean each change
            // notifies both properties twice.
            ZoomChanged(this, null);
         }

         FirePropertyChanged(JaldaVexConstants.Property.ZoomValue);
         FirePropertyChanged(JaldaVexConstants.Property.SliderValue);
      }

      #endregion

      #region helperMethods
      private int coerceZoomValue(int value)
      {
         if (value < minimum)
         {
            return minimum;
         }

         if (value > maximum)
         {
            return maximum;
         }

         return value;
      }

      private double coerceSliderValue(double value)
      {
         if (value < sliderMin)
         {
            return sliderMin;
         }

         if (value > sliderMax)
         {
            return sliderMax;
         }
         return value;
      }

      /// <param name="slider">A raw value of the slider not bound by the min or max</param>
      /// <returns>the Zoom value the should be used for that value</returns>
      private int ZoomFromSlider(double slider)
      {
         int z;
         // With the example values, slider 250 gives 0 + 250 × 100 / 500 = 50, and slider 750
         // gives 100 + 250 × (100 / 500) = 150. Convert.ToInt32 rounds to the nearest value, with
         // halves going to even.
         if (slider < sliderMiddle)
         {
            z = Convert.ToInt32(minimum + slider * (neutral - minimum) / sliderMiddle);
         }
         else
         {
            z = Convert.ToInt32(neutral + (slider - sliderMiddle) * ((maximum - neutral) / sliderMiddle));
         }

         return z;
      }

      private double SliderFromZoom(int zoom)
      {
         // Inverse of ZoomFromSlider: with the same values, zoom 50 gives 250 and zoom 150 gives
         // 750.
         if (zoom < neutral)
         {
            return (zoom - minimum) * sliderMiddle / (neutral - minimum);
         }
         else
         {
            return sliderMiddle + (zoom - neutral) * (sliderMiddle) / (maximum - neutral);
         }

      }
      #endregion

      #region contstructor
      public BasicZoomContext(int minimum, int maximum, int neutral, int smallIncrement, int largeIncrement)
      {
         this.minimum = minimum;
         this.maximum = maximum;
         this.largeIncrement = largeIncrement;
         this.neutral = neutral;
         sliderMin = 0;
         sliderMax = 1000;
         sliderMiddle = (sliderMin + sliderMax) / 2;
         sliderValue = sliderMiddle;
         // The slider starts at the middle, so the zoom starts at Neutral.
         zoomValue = ZoomFromSlider(sliderValue);

         // Minimum 0, Maximum 200 and largeIncrement 20 give 10 stops plus the endpoint, at slider
         // positions 0, 100, …, 1000, with a large change of 100 and a small change of 10.
         numberStops = (maximum - minimum) / largeIncrement;
         stops = new double[numberStops + 1];

         for (int i = 0; i <= numberStops; i++)
         {
            stops[i] = SliderFromZoom(minimum + i * largeIncrement);

         }
         sliderLargeChange = (sliderMax - sliderMin) / numberStops;
         sliderSmallChange = sliderLargeChange / 10;

         // With smallIncrement 10 and Neutral 100, each half has 100 / 10 = 10 small steps across
         // 500 slider units, so both widths are 50. The step counts use integer division.
         sliderSmallChangeHigh = (sliderMax - sliderMiddle) / ((maximum - neutral) / smallIncrement);
         sliderSmallChangeLow = (sliderMiddle - sliderMin) / ((neutral - minimum) / smallIncrement);
      }



      #endregion

      #region IZoomRibbonControlContext Members

      public void ZoomIn()
      {
         if (zoomValue < maximum)
         {
            // Rounds up to the next multiple of largeIncrement (65 → 80, 60 → 80); ZoomValue
            // clamps the result to Maximum.
            ZoomValue = ((zoomValue + largeIncrement) / largeIncrement) * largeIncrement;
         }
      }

      public void ZoomOut()
      {
         if (zoomValue > minimum)
         {
            // Rounds down to the previous multiple strictly below the current zoom: 65 → 60, 60 →
            // 40.
            ZoomValue = ((zoomValue - 1) / largeIncrement) * largeIncrement;
         }
      }

      #endregion


   }
}
