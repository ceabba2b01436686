/*
 * Masks dictionary words in text by replacing them with tildes. Load reads three text assets and
 * builds a trie of words plus two lists of special characters. Normalize lowercases a copy of the
 * input and walks the trie from every character position to record matched ranges. It then
 * overwrites those ranges in the original text. A flag fed by the injected RemoteFlag makes
 * Normalize return its input unchanged while it is false.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class TextNormalizer : Svelto.Context.IWaitForFrameworkDestruction, IInjectionListener
{
    TrieNode rootCharacter;
    string text;
    List<int> replacementIndexes = new List<int>();
    List<int> replacementSize = new List<int>();
    List<CharPair> ugCharacters = new List<CharPair>();
    List<char> comboCharacters = new List<char>();

    bool dictionaryLoaded;
    /// <summary>
    /// Starts true, so Normalize works before any Lifecycle value arrives; each value received
    /// overwrites it.
    /// </summary>
    bool hasReceivedDependencies = true;
    bool listReady;

    RemoteFlag _lifecycle;

    public void OnDependenciesInjected()
    {
        Lifecycle.SubscribeValue(new Action<bool>(onListReady));
    }

    public void OnFrameworkDestroyed()
    {
        Lifecycle.UnsubscribeValue(new Action<bool>(onListReady));
    }

    [Svelto.IoC.Inject]
    internal RemoteFlag Lifecycle { private get { return _lifecycle; } set { _lifecycle = value; } }

    public void Load(string dictionaryName)
    {
        if (dictionaryName == "lite") dictionaryName = "chunklite";

        // Each of the three paths has the form dictionaries/<name><suffix><name>, with a different
        // looked-up suffix for each asset.
        string dictionaryPath = "dictionaries/" + dictionaryName + ObfuscatedStrings.GetString(1517053747) + dictionaryName;

        TextAsset _curseData = Resources.Load<TextAsset>(dictionaryPath);
        dictionaryPath = "dictionaries/" + dictionaryName + ObfuscatedStrings.GetString(1517053728) + dictionaryName;

        TextAsset _comboData = Resources.Load<TextAsset>(dictionaryPath);
        dictionaryPath = "dictionaries/" + dictionaryName + ObfuscatedStrings.GetString(1517053717) + dictionaryName;

        TextAsset _ugData = Resources.Load<TextAsset>(dictionaryPath);

        // All three assets must exist; if any is missing nothing is parsed and Normalize keeps
        // returning its input unchanged.
        dictionaryLoaded = (_ugData != null && _curseData != null && _comboData != null);

        if (dictionaryLoaded)
        {
            Parse(_ugData, _curseData, _comboData);
        }
        else Utility.Console.Log("[StringSanitizerManager] No dictionary file found for that language");

        // Set even when loading failed, so IsLoadComplete reports that Load ran, not that a
        // dictionary is in use.
        listReady = true;
    }

    public bool IsLoadComplete() { return listReady; }

    void Parse(TextAsset ugCurses, TextAsset regCurses, TextAsset comboCharacters)
    {
        // Resetting first means a second Load replaces the earlier trie and lists instead of
        // adding to them.
        ResetRootCharacter();
        // The first asset's words, split on newlines, commas and carriage returns, fill the trie;
        // the second asset gives character pairs; the third gives single characters.
        ParseUgCurses(ugCurses);
        ParseRegCurses(regCurses);
        ParseComboCharacters(comboCharacters);
    }

    void onListReady(bool hasChanged)
    {
        UpdateListReadiness(hasChanged);
    }

    void UpdateListReadiness(bool hasChanged)
    {
        hasReceivedDependencies = hasChanged;
    }

    void ResetRootCharacter()
    {
        rootCharacter = null;
        rootCharacter = new TrieNode('r');

        text = string.Empty;

        replacementIndexes.Clear();
        replacementSize.Clear();
        ugCharacters.Clear();
        this.comboCharacters.Clear();
    }

    void ParseUgCurses(TextAsset data)
    {
        char[] splitChar = { '\n', ',', '\r' };

        List<string> words = new List<string>(data.text.Split(splitChar, StringSplitOptions.RemoveEmptyEntries));

        ParseWordsRegular(words);
    }

    void ParseRegCurses(TextAsset data)
    {
        if (data != null)
        {
            char[] splitChar = { '\n' };

            List<string> words = new List<string>(data.text.Split(splitChar, StringSplitOptions.RemoveEmptyEntries));

            foreach (string word in words)
            {
                // Lines shorter than three characters are skipped; a kept line maps its character
                // 0 to its character 2, so a line a,b pairs a with b.
                if (word.Length < 3)
                {
                    continue;
                }

                CharPair ugCharacter = new CharPair(word[0], word[2]);

                ugCharacters.Add(ugCharacter);
            }
        }
    }

    void ParseComboCharacters(TextAsset chars)
    {
        if (chars != null)
        {
            char[] splitChar = { '\n' };

            List<string> words = new List<string>(chars.text.Split(splitChar, StringSplitOptions.RemoveEmptyEntries));

            foreach (string word in words)
            {
                comboCharacters.Add(word[0]);
            }
        }
    }


    void ParseWordsRegular(List<string> words)
    {
        foreach (string word in words)
        {
            TrieNode parentChara = rootCharacter;

            for (int j = 0; j < word.Length; j++)
            {
                TrieNode chara;
                char letter = word[j];

                // Words share prefixes: an existing child with the same character is reused, and a
                // node's aeyf is set when some word ends there, so the words ab and abc give the
                // path a, b, c with aeyf set on b and c.
                chara = parentChara.aeyg.Find(p => p.aeye.Equals(letter));
                if (chara == null)
                {
                    if (j == (word.Length - 1))
                    {
                        chara = new TrieNode(letter) { aeyf = true };
                        parentChara.aeyg.Add(chara);
                    }
                    else
                    {
                        chara = new TrieNode(letter) { aeyf = false };
                        parentChara.aeyg.Add(chara);
                    }
                }
                else if (j == (word.Length - 1)) chara.aeyf = true;

                parentChara = chara;
            }
        }
    }


    public string Normalize(string textToParse)
    {
        if (!hasReceivedDependencies || !dictionaryLoaded)
        {
            return textToParse;
        }

        replacementIndexes.Clear();
        replacementSize.Clear();
        text = textToParse;

        // Matching runs on a lowercase copy, while replacements are written into the original text
        // kept in the text field.
        string sanitizingText = textToParse.ToLower();

        Sanitize(ref sanitizingText);

        return ReplaceWithString('\0');
    }

    void Sanitize(ref string s)
    {
        // A match may start at any index i; writeIndex starts at i and the search begins unlocked
        // at the trie root.
        for (int i = 0; i < s.Length; i++) CheckRec(ref s, i, i, false, rootCharacter, 0);
    }


    /// <summary>
    /// Depth-first search that follows the trie one character at a time and records each word end
    /// as a pair (writeIndex, readIndex) of inclusive indices. Every candidate child gets its own
    /// recursive branch, so one call can record several overlapping matches.
    /// </summary>
    void CheckRec(ref string s, int readIndex, int writeIndex, bool letterLocked, TrieNode parent, int ugCount)
    {
        if (readIndex >= s.Length)
            return;

        char currentLetter = s[readIndex];
        List<TrieNode> potentialChars = new List<TrieNode>();

        TrieNode childrenCharacter;

        // Only at the very start of the text: if the trie has words beginning with a space, they
        // are tried as if a space preceded the text, and pair mappings may substitute the first
        // letter.
        if (readIndex == 0 && !letterLocked)
        {
            childrenCharacter = rootCharacter.aeyg.Find(rb => rb.aeye.Equals(' '));

            if (childrenCharacter != null)
            {
                CheckRec(ref s, 0, 0, true, childrenCharacter, ugCount);
            }

            List<CharPair> matched = ugCharacters.FindAll(map => map.FirstChar.Equals(currentLetter));

            foreach (CharPair mapping in matched)
            {
                TrieNode ch = parent.aeyg.Find(child => child.aeye.Equals(mapping.SecondChar));

                if (ch != null) potentialChars.Add(ch);
            }
        }

        childrenCharacter = parent.aeyg.Find(child => child.aeye.Equals(currentLetter));

        // A * acts as a wildcard for any child, at most twice along one path.
        if (currentLetter == '*' && ugCount < 2)
        {
            ugCount++;

            foreach (TrieNode child in parent.aeyg)
                potentialChars.Add(child);
        }

        // Once a match has started, characters from the third list are skipped without moving in
        // the trie.
        if (comboCharacters.Contains(currentLetter) && letterLocked)
            CheckRec(ref s, readIndex + 1, writeIndex, letterLocked, parent, ugCount);
        else if (childrenCharacter == null)
        {
            if (letterLocked)
            {
                if (readIndex > 0)
                {
                    // A letter repeating the previous one stays on the same node, so repeated
                    // letters extend a match; with trie word ab and text abb, reading the second b
                    // at node b records (0, 2) after (0, 1).
                    if (currentLetter == s[readIndex - 1])
                    {
                        if (parent.aeyf == true)
                        {
                            replacementIndexes.Add(writeIndex);
                            replacementSize.Add(readIndex);
                        }

                        CheckRec(ref s, readIndex + 1, writeIndex, letterLocked, parent, ugCount);
                    }
                    else
                    {
                        // A different letter with no direct child may still continue through pair
                        // mappings from the second list.
                        List<CharPair> matched = ugCharacters.FindAll(map => map.FirstChar.Equals(currentLetter));

                        foreach (CharPair mapping in matched)
                        {
                            childrenCharacter = parent.aeyg.Find(child => child.aeye.Equals(mapping.SecondChar));

                            if (childrenCharacter != null)
                                potentialChars.Add(childrenCharacter);
                        }
                    }
                }
            }
        }
        else
        {
            potentialChars.Add(childrenCharacter);

            // Even when a direct child exists, a repeated letter after a word end is recorded and
            // also followed on the same node.
            if (readIndex > 0 && currentLetter == s[readIndex - 1] && parent.aeyf == true)
            {
                replacementIndexes.Add(writeIndex);
                replacementSize.Add(readIndex);
                CheckRec(ref s, readIndex + 1, writeIndex, letterLocked, parent, ugCount);
            }
        }

        foreach (TrieNode ch in potentialChars)
        {
            // The first candidate fixes the start of the match: readIndex, or readIndex + 1 when
            // the candidate is a space, so the space itself is not masked; later candidates in
            // this call keep that start.
            if (!letterLocked)
            {
                letterLocked = true;

                if (ch.aeye.Equals(' '))
                    writeIndex = readIndex + 1;
                else
                    writeIndex = readIndex;
            }

            if (ch.aeyf == true)
            {
                replacementIndexes.Add(writeIndex);
                replacementSize.Add(readIndex);
            }

            CheckRec(ref s, readIndex + 1, writeIndex, letterLocked, ch, ugCount);
        }
    }

    string ReplaceWithString(char replacementChar)
    {
        string sanitizedString = text;

        for (int i = 0; i < replacementIndexes.Count; i++)
        {
            // replacementSize holds the end index, not a length: a match recorded as (1, 3) gives
            // size 3, so text Xbad with the word bad becomes X~~~.
            int size = replacementSize[i] - replacementIndexes[i] + 1;

            if (size > text.Length)
                size = text.Length;

            if (size <= 0)
            {
                continue;
            }

            // Removing and inserting the same number of characters keeps the string length, so the
            // indices of later matches stay valid.
            sanitizedString = sanitizedString.Remove(replacementIndexes[i], size);

            string replacement;

            if (replacementChar == '\0') { replacement = new string('~', size); }
            else { replacement = new string(replacementChar, size); }

            sanitizedString = sanitizedString.Insert(replacementIndexes[i], replacement);
        }

        // Only for the default '\0' argument is every ʈ character then deleted, which can shorten
        // the result.
        if (replacementChar == '\0') sanitizedString = sanitizedString.Replace("ʈ", string.Empty);

        return sanitizedString;
    }
}
