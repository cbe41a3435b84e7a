/*
 * Checks StorageUnit's typed getters, deletion, and that a persistent unit's values reach a new
 * unit made with the same ID.
 */
using Xunit;

public class StorageUnitTests {
	[Fact]
	public void KeepsValuesByID() {
		StorageUnit unit = new StorageUnit("values", false);
		unit.Set("n", 3, false);
		// The test expects this second Set, with false last, to leave the first value 3 in place.
		unit.Set("n", 4, false);
		unit.Set("f", 1.5f, true);
		unit.Set("b", true, true);
		unit.Set("s", "text", true);
		Assert.Equal(3, unit.GetInt("n"));
		Assert.Equal(1.5f, unit.GetFloat("f"));
		Assert.True(unit.GetBool("b"));
		Assert.Equal("text", unit.GetString("s"));
		// A value of the wrong type or a missing key reads as 0, false or the empty string.
		Assert.Equal(0, unit.GetInt("s"));
		Assert.Equal(0f, unit.GetFloat("x"));
		Assert.False(unit.GetBool("s"));
		Assert.Equal("", unit.GetString("x"));
		unit.Delete("n");
		Assert.False(unit.Has("n"));
		unit.Delete();
		Assert.Empty(unit.GetAll());
	}

	[Fact]
	public void PersistentValuesComeBackUntilDeleted() {
		StorageUnit unit = new StorageUnit("saved", true);
		unit.Set("a", 1, true);
		unit.Set("b", 2, true);
		Assert.Equal(2, new StorageUnit("saved", true).GetInt("b"));
		unit.Delete("a");
		StorageUnit loaded = new StorageUnit("saved", true);
		Assert.False(loaded.Has("a"));
		Assert.True(loaded.Has("b"));
		unit.Delete();
		Assert.Empty(new StorageUnit("saved", true).GetAll());
	}
}
