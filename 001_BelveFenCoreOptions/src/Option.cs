using System;
using System.Diagnostics;

namespace BelveFen.Core.Options {
	/// <summary>
	/// An option represents an individual piece of configuration. An option is identified by its name,
	/// has a value, a default value and an optional custom getter and a custom setter for the value.
	/// </summary>
	public class Option {
		public event EventHandler<ValueChangedEventArgs> ValueChanged;
		public string Name { get; private set; }
		public string DefaultValue { get; private set; }
		public bool IsReadOnly { get; private set; }


		string value;
		Func<string, string> valueGetter;
		Func<string, string, string> valueSetter;


		/// <summary>
		/// The Option constructor.
		/// </summary>
		/// <param name="name">The name of the Option, must be unique regarding other configuration options.</param>
		/// <param name="defaultValue">The default value for this option. It can be empty, but not equal to
		/// null.</param>
		/// <param name="isReadOnly">If set, all future modifications are ignored.</param>
		/// <param name="valueGetter">An optional function to provide a customized getter for the option
		/// value. The inner state of the Option value is passed as argument, and the returned value is
		/// what is actually returned.</param>
		/// <param name="valueSetter">An optional function to provide a customized setter for the option
		/// value. The submitted new value and the old one are passed as argument, and the returned value is
		/// what is actually set.</param>
		public Option(string name, string defaultValue, bool isReadOnly, Func<string, string> valueGetter, Func<string, string, string> valueSetter) {
			Debug.Assert(name != null && defaultValue != null, "Name and DefaultValue must be filled.");
			Debug.Assert(!String.IsNullOrWhiteSpace(name), "Name cannot be left blank.");

			this.Name = name;
			// This must run before IsReadOnly is assigned, otherwise a read-only option would keep
			// a null value. valueSetter is still null here, so the default is stored as is, and no
			// ValueChanged listener can be attached yet.
			this.Value = defaultValue;
			this.IsReadOnly = isReadOnly;
			this.DefaultValue = defaultValue;

			this.valueGetter = valueGetter;
			this.valueSetter = valueSetter;
		}

		/// <summary>
		/// Reset the value of the option to its default value.
		/// </summary>
		public void Reset() {
			// This passes through the custom setter, so the stored value may differ from
			// DefaultValue.
			this.Value = DefaultValue;
		}

		public string Value {
			get {
				// The getter transforms the stored value on every read. The stored value itself is
				// never changed by it.
				if (valueGetter != null)
					return valueGetter(this.value);
				else
					return this.value;
			}
			set {
				// Writes to a locked option are dropped without any signal.
				if (IsReadOnly)
					return;

				string oldValue = this.value;
				if (valueSetter != null)
					this.value = valueSetter(value, this.value);
				else
					this.value = value;

				// The comparison is by string value against what was stored, not against the
				// getter output, so setting an equal value raises no event.
				if (ValueChanged != null && oldValue != this.value)
					ValueChanged(this, new ValueChangedEventArgs(oldValue, this.value));
			}
		}


		/// <summary>
		/// The event argument passed to listeners when the value of an option changes.
		/// </summary>
		public class ValueChangedEventArgs : EventArgs {
			public string OldValue {
				get;
				private set;
			}

			public string NewValue {
				get;
				private set;
			}

			public ValueChangedEventArgs(string oldV, string newV) {
				this.OldValue = oldV;
				this.NewValue = newV;
			}
		}
	}
}
