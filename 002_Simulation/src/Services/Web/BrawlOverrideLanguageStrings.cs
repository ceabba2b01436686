/*
 * Keeps its own copy of a string-to-string dictionary, filled pair by pair with the default
 * comparer. Later changes to the argument do not show here, though the readonly field's contents
 * can still be changed.
 */
namespace Services.Web
{
    public class BrawlOverrideLanguageStrings
    {
        #region Public Properties
        public readonly System.Collections.Generic.Dictionary<string, string> LanguageStrings;
        #endregion

        #region Constructor
        public BrawlOverrideLanguageStrings(System.Collections.Generic.Dictionary<string, string> strings)
        {
            LanguageStrings = new System.Collections.Generic.Dictionary<string, string>();
            foreach(var pair in strings)
            {
                LanguageStrings.Add(pair.Key, pair.Value);
            }
        }
        #endregion
    }
}
