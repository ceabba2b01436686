/*
 * Keeps a list of hints, each a texture with text, and shows a random one on a SpectatorHintView.
 * The constructor picks the hint source from one of two lookup strings depending on
 * PlatformInfo.IsAlternateBuild, and once dependencies are injected LoadHints is run on
 * TaskRunner. LoadHints, ParseHints and LoadHintImage only build enumerator objects carrying their
 * arguments and this controller; their work happens as each enumerator is stepped. AddHint fills
 * the list, and a cache folder under Application.dataPath holds text files that IsCached compares
 * against new content.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

internal sealed partial class SpectatorHintController : IInjectionListener
{
	
	/// <summary>
	/// Chosen once in the constructor and readonly afterwards.
	/// </summary>
	private readonly string _hintSource;

	/// <summary>
	/// Starts empty, and while it stays empty ShowRandomHint does nothing.
	/// </summary>
	private List<HintEntry> _hints;

	private Simulation.SpectatorHintView _hintView;

	public SpectatorHintController()
	{
		string hintSource;
        if (PlatformInfo.IsAlternateBuild()) {
            hintSource = ObfuscatedStrings.GetString(1517144190);
        } else {
            hintSource = ObfuscatedStrings.GetString(1517144161);
        }
        _hintSource = hintSource;
        _hints = new List<HintEntry>();
	}

	/// <summary>
	/// Loading starts here rather than in the constructor, so it begins only after the container
	/// has injected this object.
	/// </summary>
	void IInjectionListener.OnDependenciesInjected()
	{
        TaskRunner.Instance.Run(new System.Func<IEnumerator>(LoadHints));
	}

	public void SetHintView(Simulation.SpectatorHintView view)
	{
		_hintView = view;
	}

	public void ShowRandomHint()
	{
		SelectRandomHint();
	}

	private void SelectRandomHint()
	{
		if (_hints.Count > 0) {
			// Random.Range with int bounds excludes the maximum, so with 4 hints the index is 0 to
			// 3; _hintView must be set by then or this throws.
			_hintView.SetCurrentHint(_hints[UnityEngine.Random.Range(0, _hints.Count)]);
		}
	}

    [System.Diagnostics.DebuggerHiddenAttribute]
    private IEnumerator LoadHints()
    {
        // Returns the routine unstarted; nothing loads until the caller iterates it.
        LoadHintsRoutine routine = new LoadHintsRoutine();
        routine.owner = this;
        return routine;
    }

    [System.Diagnostics.DebuggerHiddenAttribute]
    private IEnumerator ParseHints(
        string dataName, 
        string dataValue)
    {
        ParseHintsRoutine routine = new ParseHintsRoutine();
        routine.dataName = dataName;
        routine.dataValue = dataValue;
        // The routine receives each argument twice, in the data fields and in the saved fields.
        routine.savedName = dataName;
        routine.savedValue = dataValue;
        routine.owner = this;
        return routine;
    }

	private void SaveToCache(string fileName, string content)
	{
		// Creates the folder on demand; WriteAllText replaces any file of the same name, and the
		// path joins the folder, a lookup string and the file name.
		string directory = GetCacheDirectory();
		if (!Directory.Exists(directory)) {
			Directory.CreateDirectory(directory);
		}
		File.WriteAllText(directory + ObfuscatedStrings.GetString(1517073795) + fileName, content);
	}

	private void ClearCache()
	{
		// Deletes only files directly in the folder, leaving subfolders; GetFiles throws
		// DirectoryNotFoundException if the folder does not exist yet.
		DirectoryInfo directoryInfo = new DirectoryInfo(GetCacheDirectory());
		FileInfo[] files = directoryInfo.GetFiles();
		foreach (FileInfo fileInfo in files) {
			fileInfo.Delete();
		}
	}

	private bool IsCached(string fileName, string content)
	{
		// True only when the saved file exists and its whole text equals content exactly; a
		// missing folder or file gives false without reading anything.
		if (Directory.Exists(GetCacheDirectory()) && File.Exists(GetCacheDirectory() + ObfuscatedStrings.GetString(1517073795) + fileName)) {
			string cached = File.ReadAllText(GetCacheDirectory() + ObfuscatedStrings.GetString(1517073795) + fileName);
            return cached == content;
        }
		return false;
	}

    [System.Diagnostics.DebuggerHiddenAttribute]
    private IEnumerator LoadHintImage(
        XmlNode node, 
        string name)
    {
        HintImageRoutine routine = new HintImageRoutine();
        routine.sourceNode = node;
        routine.imageName = name;
        routine.inputNode = node;
        routine.inputName = name;
        routine.owner = this;
        return routine;
    }

    private string GetCacheDirectory()
    {
        // Recomputed on every call from Application.dataPath and a lookup suffix.
        return Application.dataPath + ObfuscatedStrings.GetString(1517144133);
    }

    private void AddHint(UnityEngine.Texture2D texture, string text)
    {
        // The only method here that adds to _hints.
        _hints.Add(new HintEntry(texture, text));
    }

    private sealed partial class HintImageRoutine : IEnumerator, IDisposable, IEnumerator<object>
    {
        /// <summary>
        /// LoadHintImage stores its node and name both here and in inputNode and inputName.
        /// </summary>
        internal XmlNode sourceNode;

        internal string sourceName;

        internal XmlNode parentNode;

        internal string imageName;

        internal string imageKey;

        internal string imageUrl;

        internal byte[] imageBytes;

        internal UnityEngine.Texture2D texture;

        internal string textureName;

        internal UnityEngine.WWW www;

        internal string loadPath;

        internal int state;

        internal object current;

        internal XmlNode inputNode;

        internal string inputName;

        internal SpectatorHintController owner;

        public HintImageRoutine()
        {
        }

        object IEnumerator<object>.Current {
            [System.Diagnostics.DebuggerHiddenAttribute]
            get {
                return current;
            }
        }

        object IEnumerator.Current {
            [System.Diagnostics.DebuggerHiddenAttribute]
            get {
                return current;
            }
        }

        [System.Diagnostics.DebuggerHiddenAttribute]
        public void Dispose()
        {
            // State is read and then set to -1 before any cleanup, so a second Dispose finds -1,
            // matches no case and does nothing.
            uint previousState = (uint)state;
            state = -1;
            switch (previousState) {
            case 1u:
                try {
                } finally {
                    // Only a routine stopped in state 1 disposes its WWW download; state 0 needs
                    // no cleanup.
                    if (www != null) {
                        ((IDisposable)www).Dispose();
                    }
                }
                break;
            case 0u:
                break;
            }
        }

        [System.Diagnostics.DebuggerHiddenAttribute]
        public void Reset()
        {
            // Restarting is not supported; call LoadHintImage again for a fresh routine.
            throw new NotSupportedException();
        }
    }


    private sealed partial class LoadHintsRoutine : IEnumerator, IDisposable, IEnumerator<object>
    {
        internal UnityEngine.WWW www;

        internal int state;

        internal object current;

        internal SpectatorHintController owner;

        public LoadHintsRoutine()
        {
        }

        object IEnumerator<object>.Current {
            [System.Diagnostics.DebuggerHiddenAttribute]
            get {
                return current;
            }
        }

        object IEnumerator.Current {
            [System.Diagnostics.DebuggerHiddenAttribute]
            get {
                return current;
            }
        }

        [System.Diagnostics.DebuggerHiddenAttribute]
        public void Dispose()
        {
            uint previousState = (uint)state;
            state = -1;
            switch (previousState) {
            case 1u:
            // States 1 and 2 both dispose the held download, if there is one.
            case 2u:
                try {
                } finally {
                    if (www != null) {
                        ((IDisposable)www).Dispose();
                    }
                }
                break;
            case 0u:
                break;
            }
        }

        [System.Diagnostics.DebuggerHiddenAttribute]
        public void Reset()
        {
            throw new NotSupportedException();
        }
    }

    private sealed partial class ParseHintsRoutine : IEnumerator, IDisposable, IEnumerator<object>
    {
        internal string dataName;

        internal string dataValue;

        internal XmlDocument document;

        internal XmlNodeList nodes;

        internal string currentKey;

        internal IEnumerator enumerator;

        internal XmlNode node;

        internal int state;

        internal object current;

        internal string savedName;

        internal string savedValue;

        internal SpectatorHintController owner;

        public ParseHintsRoutine()
        {
        }

        object IEnumerator<object>.Current {
            [System.Diagnostics.DebuggerHiddenAttribute]
            get {
                return current;
            }
        }

        object IEnumerator.Current {
            [System.Diagnostics.DebuggerHiddenAttribute]
            get {
                return current;
            }
        }

        [System.Diagnostics.DebuggerHiddenAttribute]
        public void Reset()
        {
            throw new NotSupportedException();
        }
    }
}
