/*
 * Saving WorldsInfo and MysteryBox writes copies under Application.persistentDataPath, and the
 * next Load returns those instead of the bundled data. Resource lookups for an absent file give
 * false or null rather than throwing.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StoredDataTests
{
	[Fact]
	public void SavedDataIsReadBeforeTheBundledFiles()
	{
		Harness.Fresh();
		WorldsInfo worlds = WorldsInfo.Load();
		Assert.Equal("Cave1", worlds.caves[0].name);
		worlds.caves[0].displayName = "Saved";
		Assert.True(worlds.Save());
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Resources/Game/WorldsInfo.txt")));
		Assert.Equal("Saved", WorldsInfo.Load().caves[0].displayName);

		MysteryBox box = new MysteryBox();
		box.charms = new MysteryBox.CharmInfo[] { new MysteryBox.CharmInfo() };
		box.charms[0].ID = "charm";
		box.charms[0].weight = 7;
		// Both flags are set, and IsDevOnly must still find DEVONLY after the value goes through
		// the file and is cast to int.
		box.charms[0].type = MysteryBox.BoxAttribute.CHARM | MysteryBox.BoxAttribute.DEVONLY;
		Assert.True(box.Save());
		MysteryBox loaded = MysteryBox.Load();
		Assert.Equal("charm", loaded.charms[0].ID);
		Assert.Equal(7, loaded.charms[0].weight);
		Assert.True(MysteryBox.IsDevOnly((int)loaded.charms[0].type));
	}

	[Fact]
	public void MissingFileGivesNothing()
	{
		Harness.Fresh();
		Assert.True(ResourceManager.FileExists("Game/WorldsInfo.txt"));
		Assert.False(ResourceManager.FileExists("Game/Nothing.txt"));
		// The text read and the typed read both give null here.
		Assert.Null(ResourceManager.LoadText("Game/Nothing.txt"));
		Assert.Null(ResourceManager.DeserializeFromTextFile<WorldsInfo>("Game/Nothing.txt"));
	}
}
