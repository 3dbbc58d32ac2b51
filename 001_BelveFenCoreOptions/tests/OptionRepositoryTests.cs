/*
 * Tests OptionRepository's registration, lookup and line parsing against two registered options: a
 * writable "user.name" that defaults to "guest" and a read-only "version" at "1.0". xUnit builds a
 * new instance of the class for each test. Each test therefore starts with a fresh repository and
 * fresh options, so a test that writes name.Value does not affect the others.
 */
using Xunit;

namespace BelveFen.Core.Options.Tests {
	public class OptionRepositoryTests {
		readonly OptionRepository repository = new OptionRepository();
		readonly Option name = new Option("user.name", "guest", false, null, null);
		readonly Option version = new Option("version", "1.0", true, null, null);

		public OptionRepositoryTests() {
			repository.RegisterOption(name);
			repository.RegisterOption(version);
		}

		[Fact]
		public void RegisterOptionRaisesOptionRegisteredOnceTheOptionCanBeLookedUp() {
			var option = new Option("volume", "5", false, null, null);
			int raised = 0;
			repository.OptionRegistered += (sender, e) => {
				raised++;
				Assert.Same(option, e.Option);
				// Looking the option up inside the handler means registration must be complete
				// before OptionRegistered is raised.
				Assert.Same(option, repository.GetOptionFromName("volume"));
			};
			repository.RegisterOption(option);
			Assert.Equal(1, raised);
		}

		[Fact]
		public void RegisterOptionRejectsASecondOptionOfTheSameName() {
			var second = new Option("user.name", "other", false, null, null);
			var e = Assert.Throws<OptionAlreadyRegisteredException>(() => repository.RegisterOption(second));
			Assert.Same(second, e.Option);
			// A rejected duplicate must leave the first option registered under the name.
			Assert.Same(name, repository.GetOptionFromName("user.name"));
		}

		[Fact]
		public void LooksUpOptionsAndValuesByName() {
			name.Value = "ann";
			Assert.Same(name, repository.GetOptionFromName("user.name"));
			Assert.Equal("ann", repository.GetValueFromName("user.name"));
			// Lookup is case-sensitive, and the exception carries the name as it was asked for,
			// not the registered spelling.
			var e = Assert.Throws<OptionNotRegisteredException>(() => repository.GetValueFromName("User.Name"));
			Assert.Equal("User.Name", e.OptionName);
		}

		[Fact]
		public void ParseAndSetSetsTheTrimmedValue() {
			// Whitespace around the name, the '=' and the value is dropped, but the space inside
			// "ann lee" is kept.
			var result = repository.ParseAndSet("  user.name =  ann lee  ");
			Assert.Equal(OptionParseResult.Types.SET, result.Type);
			Assert.Same(name, result.ParsedOption);
			Assert.Equal("ann lee", name.Value);
		}

		[Fact]
		public void ParseAndSetResetsToTheDefault() {
			name.Value = "ann";
			// A trailing "<<" restores the default, so the earlier "ann" becomes "guest" again.
			var result = repository.ParseAndSet("user.name <<");
			Assert.Equal(OptionParseResult.Types.RESET, result.Type);
			Assert.Equal("guest", name.Value);
		}

		[Fact]
		public void ParseAndSetLeavesABareNameIdle() {
			// A name with no operator only identifies the option: the result is IDLE and the value
			// stays at its default.
			var result = repository.ParseAndSet(" user.name ");
			Assert.Equal(OptionParseResult.Types.IDLE, result.Type);
			Assert.Same(name, result.ParsedOption);
			Assert.Equal("guest", name.Value);
		}

		[Fact]
		public void ParseAndSetRejectsAReadOnlyOption() {
			// Writing through the parser must throw for a locked option and leave "1.0" unchanged.
			Assert.Throws<OptionIsLockedException>(() => repository.ParseAndSet("version = 2.0"));
			Assert.Equal("1.0", version.Value);
		}

		/// <summary>
		/// "volume" is not registered in this fixture. An empty line yields an empty name, and each
		/// case expects the name taken from the line.
		/// </summary>
		[Theory]
		[InlineData("", "")]
		[InlineData("volume = 7", "volume")]
		[InlineData("volume <<", "volume")]
		public void ParseAndSetRejectsAnUnknownName(string line, string unknownName) {
			var e = Assert.Throws<OptionNotRegisteredException>(() => repository.ParseAndSet(line));
			Assert.Equal(unknownName, e.OptionName);
		}
	}
}
