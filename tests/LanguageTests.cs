using System.Collections.Generic;
using Xunit;

public class LanguageTests
{
    [Fact]
    public void ChoosingALanguageFromTheListSwitchesTheTextAndTheAudioLanguage()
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
