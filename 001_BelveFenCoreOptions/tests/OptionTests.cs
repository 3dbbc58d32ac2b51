/*
 * Tests Option on its own: how the getter and setter delegates wrap the stored value, how Reset
 * and the read-only flag interact with them, and when ValueChanged fires. Each test builds its own
 * option.
 */
using System.Collections.Generic;
using Xunit;

namespace BelveFen.Core.Options.Tests {
	public class OptionTests {
		[Fact]
		public void ValueStartsAtDefault() {
			var option = new Option("a", "x", false, null, null);
			Assert.Equal("x", option.Value);
			option.Value = "y";
			Assert.Equal("y", option.Value);
		}

		[Fact]
		public void GetterIsAppliedOnEachReadWithoutChangingTheStoredValue() {
			// Two reads both give "x!" rather than "x!!", so the getter transforms each read and
			// never writes back.
			var option = new Option("a", "x", false, v => v + "!", null);
			Assert.Equal("x!", option.Value);
			Assert.Equal("x!", option.Value);
		}

		[Fact]
		public void SetterGetsNewAndOldAndItsResultIsStored() {
			// The setter gets (new, old) and its result is what gets stored: old "x" plus new "y"
			// stores "x+y".
			var option = new Option("a", "x", false, null, (newValue, oldValue) => oldValue + "+" + newValue);
			option.Value = "y";
			Assert.Equal("x+y", option.Value);
		}

		[Fact]
		public void ResetGoesThroughTheSetter() {
			// Reset passes the default "d" through the setter, which stores "D".
			var option = new Option("a", "d", false, null, (newValue, oldValue) => newValue.ToUpper());
			option.Value = "x";
			option.Reset();
			Assert.Equal("D", option.Value);
		}

		[Fact]
		public void ValueChangedIsRaisedOnlyWhenTheStoredValueChanges() {
			// The event reports stored values, so the change is ("x","y") and not "x!". The second
			// write of the same "y" raises nothing.
			var option = new Option("a", "x", false, v => v + "!", null);
			var changes = new List<Option.ValueChangedEventArgs>();
			option.ValueChanged += (sender, e) => changes.Add(e);
			option.Value = "y";
			option.Value = "y";
			var change = Assert.Single(changes);
			Assert.Equal(("x", "y"), (change.OldValue, change.NewValue));
		}

		[Fact]
		public void ReadOnlyOptionIgnoresWrites() {
			// The setter would turn any write into "set", yet neither the write nor Reset changes
			// the value or raises the event.
			var option = new Option("a", "x", true, null, (newValue, oldValue) => "set");
			bool changed = false;
			option.ValueChanged += (sender, e) => changed = true;
			option.Value = "y";
			option.Reset();
			Assert.Equal("x", option.Value);
			Assert.False(changed);
		}
	}
}
