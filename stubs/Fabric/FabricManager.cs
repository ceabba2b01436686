// Stand-in for Fabric's FabricManager.
namespace Fabric
{
    public class FabricManager
    {
        private static FabricManager _instance;

        public static FabricManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new FabricManager();
                }
                return _instance;
            }
        }

        public string Language { get; private set; }

        public bool SetLanguageByName(string language)
        {
            if (string.IsNullOrEmpty(language))
            {
                return false;
            }
            Language = language;
            return true;
        }
    }
}
