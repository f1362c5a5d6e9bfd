/*
 * Holds a field whose value, default, available list and filtered list are all sequences of
 * TValue. The default is taken from the explicit DefaultValue once one has been set, and otherwise
 * from FilteredList once filtering has produced one; ApplyDefaultValue then copies it into Value.
 * The CopyTo overloads hand fresh lists to the target so the two fields never share storage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Field;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.AutoConfiguration.Metamodel;
using MELSALIO.PSxBuilder.AppConverter.V2.Interface.Product;
using MELSALIO.PSxBuilder.AppConverter.V2.Utilities.Application;

namespace MELSALIO.PSxBuilder.AppConverter.V2.AutoConfiguration.Field
{
	public abstract class FilteredFieldWithMultipleValues<TValue> : FieldValue<TValue>, IFilteredFieldWithMultipleValues<TValue>
	{
		#region Fields
		/// <summary>
		/// Both lists stay null until a caller assigns them, so readers must allow for null.
		/// </summary>
		private IEnumerable<TValue> m_AvailableList;
		private IEnumerable<TValue> m_FilteredList;
		#endregion

		#region Constructors

		protected FilteredFieldWithMultipleValues(IFieldAssociation association) : base(association)
		{
			this.FilteredList = null;
			this.AvailableList = null;
		}

		/// <summary>
		/// Creates a FilteredFieldWithMultipleValues with empty association
		/// </summary>
		protected FilteredFieldWithMultipleValues()
		{
			this.FilteredList = null;
			this.AvailableList = null;
		}

		#endregion

		#region IFilteredFieldWithMultivalues Members
		/// <summary>
		/// Gets or sets the initial value of the field
		/// </summary>
		private List<TValue> _values = new List<TValue>();
		/// <summary>
		/// Non-null assignments are copied with ToList, so later changes to the caller's sequence
		/// do not reach the field.
		/// </summary>
		[XmlIgnore]
		public IEnumerable<TValue> Value
		{
			get
			{
				return _values;
			}
			set
			{
				// A null assignment empties the list in place and raises no change notification,
				// unlike a real assignment.
				if (value == null)
				{
					_values.Clear();
					return;
				}
				_values = value.ToList();
				NotifyValueChanged();
			}
		}

		/// <summary>
		/// Gets or sets the default value of the field
		/// </summary>
		private List<TValue> _defaultValues = new List<TValue>();
		[XmlIgnore]
		public IEnumerable<TValue> DefaultValue
		{
			get
			{
				return _defaultValues;
			}
			set
			{
				// A null assignment only clears the list; it does not mark the default as
				// computed.
				if (value == null)
				{
					_defaultValues.Clear();
					return;
				}
				_defaultValues = value.ToList();
				// Setting a non-null default locks it in, so GetDefaultValue stops consulting
				// FilteredList.
				this.IsDefaultValueComputed = true;
			}
		}
		/// <summary>
		/// Returns if the current value is the default value
		/// </summary>
		[XmlIgnore]
		public override bool IsDefault { get { return false; } }
		#endregion

		#region IFilteredFieldWithValue<IEnumerable<TValue>> Members

		[XmlIgnore]
		public IEnumerable<TValue> AvailableList
		{
			get { return m_AvailableList; }
			set { m_AvailableList = value; }
		}

		[XmlIgnore]
		public IEnumerable<TValue> FilteredList
		{
			get { return m_FilteredList; }
			set { m_FilteredList = value; }
		}

		/// <summary>
		/// Gets the TValue default value of the field
		/// </summary>
		protected IEnumerable<TValue> GetDefaultValue()
		{
			// Once a default is marked computed, the stored DefaultValue is returned even if
			// FilteredList changes later.
			if (IsDefaultValueComputed)
				return DefaultValue;

			// A null FilteredList means no default is known yet, so the flag stays false and the
			// next call tries again.
			if(FilteredList != null)
				IsDefaultValueComputed = true;

			return this.FilteredList;
		}

		public override void ApplyDefaultValue()
		{
			// For example, with no default set and FilteredList holding three items, the flag
			// becomes true and those three items become the stored default. If FilteredList is
			// null, the earlier default is kept.
			var defaultValue = this.GetDefaultValue();
			if(IsDefaultValueComputed)
				this._defaultValues = defaultValue.ToList();

			// The setter copies _defaultValues with ToList and notifies, so Value and the default
			// never share a list.
			Value = _defaultValues;
		}
		#endregion

		#region Ienumerable Members

		public void CopyTo(IFilteredFieldWithMultipleValues<TValue> target)
		{
			base.CopyTo(target);
			// Each list is copied with ToList, so edits on the target leave this field unchanged.
			target.DefaultValue = this.DefaultValue.ToList();
			target.Value = this.Value.ToList();
			// AvailableList or FilteredList may still be null, because both
			// constructors set them to null.
			target.AvailableList = this.AvailableList == null ? null : this.AvailableList.ToList();
			target.FilteredList = this.FilteredList == null ? null : this.FilteredList.ToList();
		}

		public void CopyTo(IFieldValue<IEnumerable<TValue>> target)
		{
			base.CopyTo(target);
			target.DefaultValue = this.DefaultValue.ToList();
			target.Value = this.Value.ToList();
			// This assumes the target also implements IFilteredFieldWithMultipleValues; otherwise
			// filteredTarget is null.
			var filteredTarget = (target as IFilteredFieldWithMultipleValues<TValue>);
			filteredTarget.AvailableList = this.AvailableList == null ? null : this.AvailableList.ToList();
			filteredTarget.FilteredList = this.FilteredList == null ? null : this.FilteredList.ToList();
		}
		#endregion
		
		#region Visitor Members
		/// <summary>
		/// OnUpperLimitQueryExecuted
		/// </summary>
		public override void OnUpperLimitQueryExecuted(IRuleResult ruleResult)
		{
			try
			{
				// The "ReturnedValue" attachment must be a string holding an integer, for example
				// "12" gives an UpperValue of 12; if the cast or parse throws, the error is logged
				// and UpperValue keeps its previous value.
				this.UpperValue = Int32.Parse(((string)ruleResult.Attachements["ReturnedValue"]));
			}
			catch (Exception)
			{
				ApplicationContext.Logger.Error("Cannot parse value {0} !", ruleResult.Attachements["ReturnedValue"]);
			}
		}
		#endregion
	}
}
