/*
 * Typed view over an untyped extension point. Values and recomposition changes are filtered to
 * TContract with OfType, so entries of other types and nulls are dropped. Each event is raised
 * again with this wrapper as the sender. The constructor subscribes to the wrapped point's three
 * events, so the wrapped point keeps this wrapper reachable for as long as it lives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.ToolPattern.Extensibility
{
	internal class ExtensionPoint<TContract> : IExtensionPoint<TContract>
	{
		private readonly IExtensionPoint extensionPoint;

		public string ContractName
		{
			get { return extensionPoint.ContractName; }
		}
		public IEnumerable<TContract> Values
		{
			// OfType filters lazily, so each enumeration reads the wrapped point's current values;
			// with values 1, "a" and 2 and TContract int, it yields 1 and 2.
			get { return extensionPoint.Values.OfType<TContract>(); }
		}

		public event EventHandler<RecomposeEventArgs<TContract>> Recomposing;
		public event EventHandler<RecomposeEventArgs<TContract>> Recomposed;
		public event PropertyChangedEventHandler PropertyChanged;

		public ExtensionPoint(IExtensionPoint extensionPoint)
		{
			Requires.NotNull(extensionPoint, "extensionPoint");

			this.extensionPoint = extensionPoint;

			Initialize();
		}

		private void Initialize()
		{
			extensionPoint.Recomposing += new EventHandler<RecomposeEventArgs<object>>(OnExtensionPointRecomposing);
			extensionPoint.Recomposed += new EventHandler<RecomposeEventArgs<object>>(OnExtensionPointRecomposed);
			extensionPoint.PropertyChanged += new PropertyChangedEventHandler(OnExtensionPointPropertyChanged);
		}

		private void OnExtensionPointRecomposing(object sender, RecomposeEventArgs<object> e)
		{
			// The added and removed lists are filtered the same way, so a change that touches only
			// other types still raises the event, with two empty sequences.
			OnRecomposing(new RecomposeEventArgs<TContract>(e.AddValues.OfType<TContract>(), e.RemoveValues.OfType<TContract>()));
		}
		
		private void OnExtensionPointRecomposed(object sender, RecomposeEventArgs<object> e)
		{
			OnRecomposed(new RecomposeEventArgs<TContract>(e.AddValues.OfType<TContract>(), e.RemoveValues.OfType<TContract>()));
		}

		private void OnExtensionPointPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Passes the original arguments on unchanged; only the sender becomes this wrapper.
			OnPropertyChanged(e);
		}

		private void OnRecomposing(RecomposeEventArgs<TContract> e)
		{
			// Raises nothing when there are no subscribers.
			if (Recomposing != null) {
				Recomposing(this, e);
			}
		}

		private void OnRecomposed(RecomposeEventArgs<TContract> e)
		{
			if (Recomposed != null) {
				Recomposed(this, e);
			}
		}

		private void OnPropertyChanged(PropertyChangedEventArgs e)
		{
			if (PropertyChanged != null) {
				PropertyChanged(this, e);
			}
		}

		public IEnumerator<TContract> GetEnumerator()
		{
			return Values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
