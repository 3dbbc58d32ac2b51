using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace BelveFen.Core.Options {
	/// <summary>
	/// The option repository holds a bunch of options and exposes utility functions to get/set the value
	/// of each contained option. It also have an utility function to process a raw option line (as given
	/// by a configuration file for example).
	/// </summary>
	public class OptionRepository {
		public event EventHandler<OptionRegistrationEventArgs> OptionRegistered;
		public Dictionary<string, Option> RegisteredOptions { get; private set; }

		/// <summary>
		/// Constructor, simply initializes some internal structures.
		/// </summary>
		public OptionRepository() {
			RegisteredOptions = new Dictionary<string, Option>();
		}


		/// <summary>
		/// Adds an option to this repository. If an option of the same name exists, throws
		/// OptionAlreadyRegisteredException. The OptionRegistered event is raised when the option is 
		/// successfully registered.
		/// </summary>
		public void RegisterOption(Option option) {
			// Keys use the default ordinal comparer, so names are case-sensitive. A null option
			// fails here on option.Name before anything is stored.
			if (!RegisteredOptions.ContainsKey(option.Name)) {
				RegisteredOptions.Add(option.Name, option);
				// The event is raised only after the add, so handlers can already look the option
				// up by name.
				RaiseOptionRegistered(option);
			} else
				throw new OptionAlreadyRegisteredException(option);
		}

		/// <summary>
		/// Returns the option which name is "name". If it does not exist, throws a 
		/// OptionNotRegisteredException.
		/// </summary>
		public Option GetOptionFromName(string name) {
			// A null name makes ContainsKey throw ArgumentNullException rather than
			// OptionNotRegisteredException.
			if (RegisteredOptions.ContainsKey(name))
				return RegisteredOptions[name];
			else
				throw new OptionNotRegisteredException(name);
		}

		/// <summary>
		/// Returns the value associated to given option name.
		/// </summary>
		public string GetValueFromName(string name) {
			var option = GetOptionFromName(name);
			return option.Value;
		}

		/// <summary>
		/// Parses the given line to set/reset an option. The input line must follow the following format:
		/// Set:   &lt;OptionName&gt; = &lt;OptionValue&gt;
		/// Reset: &lt;OptionName&gt; &lt;&lt;
		/// </summary>
		public OptionParseResult ParseAndSet(string optionLine) {
			// Trimming first lets the anchored patterns ignore surrounding whitespace and drops
			// trailing spaces from a set value.
			string strOption = optionLine.Trim();

			// The value group is greedy to the end, so "a = b = c" sets option "a" to "b = c".
			// Names allow only word characters and dots.
			var setRegex = new Regex(@"^([\w.]+)\s*=\s*(.+)$");
			// A line such as "a = <<" matches the set pattern first, so it stores the literal "<<"
			// instead of resetting.
			var resetRegex = new Regex(@"^([\w.]+)\s*<<$");

			string name = null;
			Option option = null;

			// Set case
			Match setMatch = setRegex.Match(strOption);
			if (setMatch.Success) {
				name = setMatch.Groups[1].Value;
				option = GetOptionFromName(name);

				string value = setMatch.Groups[2].Value;
				// A locked option is rejected loudly here, while Option.Value and Reset silently
				// ignore writes to it.
				if (option.IsReadOnly)
					throw new OptionIsLockedException();

				option.Value = value;
				return new OptionParseResult(OptionParseResult.Types.SET, option);
			}

			// Reset case
			Match resetMatch = resetRegex.Match(strOption);
			if (resetMatch.Success) {
				name = resetMatch.Groups[1].Value;
				option = GetOptionFromName(name);

				// Reset goes through the Value setter, so on a read-only option it does nothing
				// and raises no error.
				option.Reset();
				return new OptionParseResult(OptionParseResult.Types.RESET, option);
			}

			// Not an option case, maybe an empty line or a comment
			// The only condition to hit that case is that name must be a registered option name, otherwise a 
			// OptionNotRegisteredException exception is thrown.
			else {
				// The whole trimmed line is treated as a name, so empty lines and comments throw
				// OptionNotRegisteredException unless they exactly match a registered name.
				name = strOption;
				option = GetOptionFromName(name);
				return new OptionParseResult(OptionParseResult.Types.IDLE, option);
			}
		}

		/// <summary>
		/// Called when an option is registered.
		/// </summary>
		void RaiseOptionRegistered(Option option) {
			// With no subscribers the event field is null.
			if (OptionRegistered != null)
				OptionRegistered(this, new OptionRegistrationEventArgs(option));
		}
	}


	// ----------

	/// <summary>
	/// The result of a ParseAndSet function call.
	/// </summary>
	public class OptionParseResult {
		public enum Types { SET, RESET, IDLE }

		public Types Type {
			get;
			private set;
		}

		public Option ParsedOption {
			get;
			private set;
		}


		public OptionParseResult(Types type, Option option) {
			this.Type = type;
			this.ParsedOption = option;
		}
	}

	// ----------

	/// <summary>
	/// The event argument used when an option registration occurs.
	/// </summary>
	public class OptionRegistrationEventArgs : EventArgs {
		public Option Option {
			get;
			private set;
		}

		public OptionRegistrationEventArgs(Option option) {
			this.Option = option;
		}
	}
}
