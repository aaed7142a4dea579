/*
 * Checks DataContainer's file storage. A saved container is written under its path in the
 * persistent data folder and read back by a later create. A missing file gives a default value
 * with the path still set.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveDataTests : GameTest
{
    [Fact]
    public void SavedContainerIsReadBackByANewCreate()
    {
        var counter = DataContainer.create<IntContainer>("StartCount");
        counter.data = 7;
        counter.save();

        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "StartCount")));
        var reloaded = DataContainer.create<IntContainer>("StartCount");
        Assert.Equal(7, reloaded.data);
        Assert.Equal("StartCount", reloaded.path);
    }

    [Fact]
    public void MissingFileGivesAFreshContainerCarryingItsPath()
    {
        var flag = DataContainer.create<BoolContainer>("TutorialPlayed");

        Assert.False(flag.data);
        Assert.Equal("TutorialPlayed", flag.path);
        Assert.False(File.Exists(Path.Combine(dataPath, "TutorialPlayed")));
    }
}
