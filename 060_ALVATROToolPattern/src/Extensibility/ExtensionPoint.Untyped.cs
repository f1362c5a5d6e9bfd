using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using ALVATRO.ToolPattern.ComponentModel;

namespace ALVATRO.ToolPattern.Extensibility
{
	/// <summary>
	/// Untyped extension point handed out by <see cref="ExtensionPointPart"/>: holds the values of the extensions
	/// of a contract and reports each recomposition.
	/// </summary>
	internal class ExtensionPoint : IExtensionPoint
	{
		private IEnumerable<object> values = new object[0];

		public ExtensionPoint(string contractName)
		{
			Requires.NotNullOrEmpty(contractName, "contractName");
			this.ContractName = contractName;
		}

		public string ContractName { get; private set; }

		/// <summary>Gets the current values; setting them raises Recomposing and Recomposed with what was added and removed.</summary>
		public IEnumerable<object> Values
		{
			get { return this.values; }
			internal set
			{
				List<object> newValues = (value ?? new object[0]).ToList();
				var e = new RecomposeEventArgs<object>(newValues.Except(this.values), this.values.Except(newValues));
				this.Recomposing.Raise(this, e);
				this.values = newValues.AsReadOnly();
				this.Recomposed.Raise(this, e);
				this.PropertyChanged.Raise(this, new PropertyChangedEventArgs("Values"));
			}
		}

		public event EventHandler<RecomposeEventArgs<object>> Recomposing;
		public event EventHandler<RecomposeEventArgs<object>> Recomposed;
		public event PropertyChangedEventHandler PropertyChanged;

		public IExtensionPoint<TContract> AsContractTyped<TContract>()
		{
			return new ExtensionPoint<TContract>(this);
		}

		public object AsContractTyped(Type contractType)
		{
			Requires.NotNull(contractType, "contractType");
			return Activator.CreateInstance(typeof(ExtensionPoint<>).MakeGenericType(contractType), this);
		}

		public IEnumerator<object> GetEnumerator()
		{
			return this.values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}
	}
}
