using System;
using BelveFen.Core.Options;

namespace BelveFen.Core.Options.Example {
	/// <summary>
	/// Registers a few options, then applies the configuration lines read from standard input.
	/// </summary>
	static class Program {
		static void Main() {
			var repository = new OptionRepository();
			repository.OptionRegistered += (sender, e) => {
				Console.WriteLine($"registered {e.Option.Name} = {e.Option.Value}");
				e.Option.ValueChanged += (option, change) =>
					Console.WriteLine($"changed {((Option)option).Name}: {change.OldValue} -> {change.NewValue}");
			};

			repository.RegisterOption(new Option("user.name", "guest", false, value => value.ToUpper(), null));
			// Keeps the old volume unless the new one is a number, and holds it within 0..10.
			repository.RegisterOption(new Option("volume", "5", false, null,
				(newValue, oldValue) => int.TryParse(newValue, out int volume) ? Math.Clamp(volume, 0, 10).ToString() : oldValue));
			repository.RegisterOption(new Option("version", "1.0", true, null, null));

			string line;
			while ((line = Console.ReadLine()) != null) {
				try {
					var result = repository.ParseAndSet(line);
					Console.WriteLine($"{result.Type} {result.ParsedOption.Name} = {result.ParsedOption.Value}");
				} catch (OptionNotRegisteredException e) {
					Console.WriteLine($"not registered: '{e.OptionName}'");
				} catch (OptionIsLockedException) {
					Console.WriteLine($"locked: '{line}'");
				}
			}
		}
	}
}
