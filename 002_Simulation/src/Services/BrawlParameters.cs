/*
 * Two read-only records built from Photon Hashtables. BrawlClientParameters holds lock state,
 * version and number. BrawlClientDetailsParameters holds image names, game mode, excluded cube
 * lists, CPU bounds, first-play rewards and rule texts. Each class is built by its static
 * Deserialise, which reads one table entry per field under keys obtained from numeric GetString
 * lookups. The details class has a private constructor and private setters, so Deserialise is the
 * only way to fill it.
 */
using ExitGames.Client.Photon;

namespace Services
{
    public class BrawlClientDetailsParameters
    {
        /// <summary>
        /// These fields are set only by the private setters that Deserialise calls.
        /// </summary>
        string brawlClientDetailsParametersButtonImageName;
        string brawlClientDetailsParametersBrawlDetailsImageName;
        string brawlClientDetailsParametersOverlayImageName;
        GameModeType brawlClientDetailsParametersGameMode;
        /// <summary>
        /// Arrays are stored as received, and the getters return the same instances, so a caller
        /// writing to an element changes this object too.
        /// </summary>
        string[] brawlClientDetailsParametersExcludedCubesList;
        string[] brawlClientDetailsParametersExcludedCubeTypeList;
        int brawlClientDetailsParametersMinCPU;
        int brawlClientDetailsParametersMaxCPU;
        float brawlClientDetailsParametersXpMultiplierForFirstPlay;
        int brawlClientDetailsParametersBonusExtraCratesForFirstPlay;
        string brawlClientDetailsParametersBrawlNameString;
        string brawlClientDetailsParametersBrawlNameDesc;
        string[] brawlClientDetailsParametersBrawlRulesDescStrings;
        string[][] brawlClientDetailsParametersBrawlRuleParameters;
        
        
        BrawlClientDetailsParameters()
        {}
        
        void setBrawlClientDetailsParametersButtonImageName(string value)
        {
            brawlClientDetailsParametersButtonImageName = value;
        }

        public string ButtonImageName
        {
            get { return brawlClientDetailsParametersButtonImageName; }
        }

        void setBrawlClientDetailsParametersBrawlDetailsImageName(string value)
        {
            brawlClientDetailsParametersBrawlDetailsImageName = value;
        }
        
        public string BrawlDetailsImageName
        {
            get { return brawlClientDetailsParametersBrawlDetailsImageName; }
        }

        void setBrawlClientDetailsParametersOverlayImageName(string value)
        {
            brawlClientDetailsParametersOverlayImageName = value;
        }
        
        public string OverlayImageName
        {
            get { return brawlClientDetailsParametersOverlayImageName; }
        }

        void setBrawlClientDetailsParametersGameMode(GameModeType value)
        {
            brawlClientDetailsParametersGameMode = value;
        }

        public GameModeType GameMode
        {
            get { return brawlClientDetailsParametersGameMode; }
        }

        private void setBrawlClientDetailsParametersExcludedCubesList( string[] value )
        {
            brawlClientDetailsParametersExcludedCubesList = value;
        }

        public string[] ExcludedCubesList
        {
            get { return brawlClientDetailsParametersExcludedCubesList; }
        }
        
        private void setBrawlClientDetailsParametersExcludedCubeTypesList( string[] value )
        {
            brawlClientDetailsParametersExcludedCubeTypeList = value;
        }
        
        public string[] ExcludedCubeTypesList
        {
            get { return brawlClientDetailsParametersExcludedCubeTypeList; }
        }
        
        private void setBrawlClientDetailsParametersMinCPU( int value )
        {
            brawlClientDetailsParametersMinCPU = value;
        }
        
        public int MinCPU
        {
            get { return brawlClientDetailsParametersMinCPU; }
        }
        
        private void setBrawlClientDetailsParametersMaxCPU( int value )
        {
            brawlClientDetailsParametersMaxCPU = value;
        }
        
        public int MaxCPU
        {
            get { return brawlClientDetailsParametersMaxCPU; }
        }
        
        private void setBrawlClientDetailsParametersXpMultiplierForFirstPlay( float value )
        {
            brawlClientDetailsParametersXpMultiplierForFirstPlay = value;
        }
        
        public float XpMultiplierForFirstPlay
        {
            get { return brawlClientDetailsParametersXpMultiplierForFirstPlay; }
        }
        
        private void setBrawlClientDetailsParametersBonusExtraCratesForFirstPlay( int value )
        {
            brawlClientDetailsParametersBonusExtraCratesForFirstPlay = value;
        }
        
        public int BonusExtraCratesForFirstPlay
        {
            get { return brawlClientDetailsParametersBonusExtraCratesForFirstPlay; }
        }
        
        private void setBrawlClientDetailsParametersBrawlNameString( string value )
        {
            brawlClientDetailsParametersBrawlNameString = value;
        }
        
        public string BrawlNameString
        {
            get { return brawlClientDetailsParametersBrawlNameString; }
        }
        
        private void setBrawlClientDetailsParametersBrawlNameDesc( string value )
        {
            brawlClientDetailsParametersBrawlNameDesc = value;
        }
        
        public string BrawlNameDesc
        {
            get { return brawlClientDetailsParametersBrawlNameDesc; }
        }
        
        private void setBrawlClientDetailsParametersBrawlRulesDescStrings( string[] value )
        {
            brawlClientDetailsParametersBrawlRulesDescStrings = value;
        }
        
        public string[] RuleStrings
        {
            get { return brawlClientDetailsParametersBrawlRulesDescStrings; }
        }
        
        private void setBrawlClientDetailsParametersBrawlRuleParameters( string[][] value )
        {
            brawlClientDetailsParametersBrawlRuleParameters = value;
        }
        
        public string[][] RuleParameters
        {
            get { return brawlClientDetailsParametersBrawlRuleParameters; }
        }

        /// <summary>
        /// Every value is read with a direct cast. A missing key gives null for the string and
        /// array fields, but makes the int and float unboxing casts throw.
        /// </summary>
        public static BrawlClientDetailsParameters Deserialise(Hashtable hashtable)
        {
            var parameters = new BrawlClientDetailsParameters();

            // Each line fetches one entry and passes it to the matching private setter; the table
            // must contain exactly these run-time-resolved keys.
            parameters.setBrawlClientDetailsParametersButtonImageName((string) hashtable[ObfuscatedStrings.GetString(1517058260)]);
            parameters.setBrawlClientDetailsParametersBrawlDetailsImageName((string) hashtable[ObfuscatedStrings.GetString(1517058242)]);
            parameters.setBrawlClientDetailsParametersOverlayImageName((string) hashtable[ObfuscatedStrings.GetString(1517058217)]);
            // The game mode arrives as text and is parsed by name into GameModeType.
            parameters.setBrawlClientDetailsParametersGameMode(StringToGameMode((string) hashtable[ObfuscatedStrings.GetString(1517058192)]));
            parameters.setBrawlClientDetailsParametersExcludedCubesList((string[]) hashtable[ObfuscatedStrings.GetString(1517058172)]);
            parameters.setBrawlClientDetailsParametersExcludedCubeTypesList((string[]) hashtable[ObfuscatedStrings.GetString(1517058148)]);
            // An unboxing cast requires a boxed int exactly; a boxed long or short throws
            // InvalidCastException.
            parameters.setBrawlClientDetailsParametersMinCPU((int) hashtable[ObfuscatedStrings.GetString(1517058120)]);
            parameters.setBrawlClientDetailsParametersMaxCPU((int) hashtable[ObfuscatedStrings.GetString(1517058109)]);
            // Likewise a boxed float is required; a boxed double such as 1.5 throws
            // InvalidCastException.
            parameters.setBrawlClientDetailsParametersXpMultiplierForFirstPlay((float) hashtable[ObfuscatedStrings.GetString(1517058098)]);
            parameters.setBrawlClientDetailsParametersBonusExtraCratesForFirstPlay((int) hashtable[ObfuscatedStrings.GetString(1517058063)]);
            parameters.setBrawlClientDetailsParametersBrawlNameString((string) hashtable[ObfuscatedStrings.GetString(1517059041)]);
            parameters.setBrawlClientDetailsParametersBrawlNameDesc((string) hashtable[ObfuscatedStrings.GetString(1517059023)]);
            parameters.setBrawlClientDetailsParametersBrawlRulesDescStrings((string[]) hashtable[ObfuscatedStrings.GetString(1517059003)]);
            parameters.setBrawlClientDetailsParametersBrawlRuleParameters((string[][]) hashtable[ObfuscatedStrings.GetString(1517058991)]);

            return parameters;
        }

        /// <summary>
        /// Enum.Parse matches names case-sensitively and also accepts numeric strings; an unknown
        /// name throws ArgumentException and null throws ArgumentNullException.
        /// </summary>
        private static GameModeType StringToGameMode( string gameModeString )
        {
            return (GameModeType)System.Enum.Parse(typeof(GameModeType), gameModeString);
        }
    }

    public class BrawlClientParameters
    {
        public readonly bool IsLocked;
        public readonly int VersionNumber;
        public readonly int BrawlNumber;

        public BrawlClientParameters(bool isLocked,
                                     int versionNumber,
                                     int brawlNumber)
        {
            IsLocked = isLocked;
            VersionNumber = versionNumber;
            BrawlNumber = brawlNumber;
        }

        /// <summary>
        /// Unlike the details class, these values go through Convert, so any convertible type is
        /// accepted; a boxed long 3 becomes 3. A missing key gives false or 0, since Convert maps
        /// null to the default.
        /// </summary>
        public static BrawlClientParameters Deserialise(Hashtable hashtable)
        {
            var isLocked = System.Convert.ToBoolean(hashtable[ObfuscatedStrings.GetString(1517058964)]);
            var versionNumber = System.Convert.ToInt32(hashtable[ObfuscatedStrings.GetString(1517058955)]);
            var brawlNumber = System.Convert.ToInt32(hashtable[ObfuscatedStrings.GetString(1517058926)]);

            return new BrawlClientParameters(isLocked, versionNumber, brawlNumber);
        }
    }
}
