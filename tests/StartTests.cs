/*
 * Starts the host on prepared data folders and checks what it loads from them. The first test
 * writes settings, stats and achievements files and shows the main screen. It checks that the
 * loader object is gone and that volumes, voice, the Russian label, win count and achievement all
 * come from those files. The second test writes unreadable or out-of-range records, which must
 * load as zero counts without engine exceptions.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartLoadsTheMainSceneWithSettingsLocalizationAchievementsAndStats()
    {
        string data = Directory.CreateTempSubdirectory("dw").FullName;
        // Language 1 is expected to show the Play label in Russian, as the assertion below reads.
        File.WriteAllText(Path.Combine(data, "Settings_new.dat"), "{\"musicVolume\":0.25,\"audioVolume\":0.5,\"voiceOn\":false,\"currentLanguage\":1}");
        File.WriteAllText(Path.Combine(data, "Stats.dat"), "{\"matchesWon\":3,\"matchesWonAI\":2}");
        File.WriteAllText(Path.Combine(data, "Achievements.dat"), "{\"unlockedAchievementsCount\":1,\"beginnersLuck\":true}");

        var play = new Play(data: data).Do("show MainScreen");

        // The loader must be gone once the main scene has loaded.
        Assert.Null(Object.FindObjectOfType<MainSceneLoader>());
        Assert.Equal(0.25f, Play.Find("Music").GetComponent<AudioSource>().volume);
        Assert.Equal(0.5f, Sounds.instance.audioSource.volume);
        Assert.False(Settings.voiceOn);
        Assert.Contains("Canvas/MainScreen/Play/Label: Играть", play.Text);
        Assert.Equal(3, StatsManager.instance.statsData.matchesWon);
        Assert.True(AchievementsManager.instance.achievements.beginnersLuck);
        Assert.Equal(0, Engine.ExceptionCount);
    }

    [Fact]
    public void BrokenSaveFilesLeaveFreshRecords()
    {
        string data = Directory.CreateTempSubdirectory("dw").FullName;
        File.WriteAllText(Path.Combine(data, "Stats.dat"), "{broken");
        // 1e40 is far beyond the range of an integer count.
        File.WriteAllText(Path.Combine(data, "Achievements.dat"), "{\"unlockedAchievementsCount\":1e40}");

        new Play(data: data);

        Assert.Equal(0, StatsManager.instance.statsData.matchesWon);
        Assert.Equal(0, AchievementsManager.instance.achievements.unlockedAchievementsCount);
        Assert.Equal(0, Engine.ExceptionCount);
    }
}
