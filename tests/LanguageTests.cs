using System.Collections.Generic;
using Xunit;

public class LanguageTests
{
    // The language choice stops (README, "Jobs that stop"): nothing calls LanguageService.SetLanguage, so the test builds
    // the service and fills the string tables itself.
    [Fact]
    public void ALanguageSetByItsNameSwitchesTheTextAndTheAudioLanguage()
    {
        string before = Localization.language;
        Localization.Set("English", new Dictionary<string, string> { { "French", "Francais" }, { "strGreeting", "Hello" } });
        Localization.Set("French", new Dictionary<string, string> { { "strGreeting", "Bonjour" }, { ObfuscatedStrings.GetString(1517089566), "French" } });
        try
        {
            var service = new LanguageService();
            Assert.Contains("French", service.GetLanguages().Keys);
            service.SetLanguage("Francais");
            Assert.Equal("Bonjour", StringTable.Instance.GetString("strGreeting"));
            Assert.Equal("French", Fabric.FabricManager.Instance.Language);
        }
        finally
        {
            Localization.language = before;
        }
    }
}
