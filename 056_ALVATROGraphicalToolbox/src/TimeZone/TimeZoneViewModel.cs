/*
 * Wraps one TimeZoneInfo as a view model with a check state, exposing the zone's display name and
 * announcing check changes to bound views.
 */
using System;
using ALVATRO.ToolPattern.Controllers;
using ALVATRO.ToolPattern.Presentation;
using ALVATRO.ToolPattern.Presentation.ViewModels;

namespace ALVATRO.GraphicalToolbox.TimeZone
{
	public class TimeZoneViewModel : ViewModel
	{
		public TimeZoneInfo Data { get; private set; }

		/// <summary>
		/// Reads Data.DisplayName on each get, so Data must be a non-null zone.
		/// </summary>
		public string Name
		{
			get
			{
				return this.Data.DisplayName;
			}
		}

		public bool IsChecked { get; private set; }

		public TimeZoneViewModel(IController controller, TimeZoneInfo data, bool isChecked, ICommandRepository commands)
			: base(controller)
		{
			this.Data = data;
			this.IsChecked = isChecked;
			this.Commands = commands;
		}

		/// <summary>
		/// Raises the IsChecked change notification only when the value actually flips, so repeated
		/// calls with the same state stay silent.
		/// </summary>
		public void SetChecked(bool on)
		{
			if (on != this.IsChecked)
			{
				this.IsChecked = on;
				this.OnPropertyChanged(nameof(IsChecked));
			}
		}
	}
}
