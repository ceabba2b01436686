using System;
using System.Collections;
using System.IO;
using System.Xml;
using UnityEngine;

internal sealed partial class SpectatorHintController
{
    private sealed partial class HintImageRoutine
    {
        public bool MoveNext()
        {
            switch (state) {
            case 0:
                sourceName = owner._hintSource;
                imageKey = Path.GetFileName(imageName);
                imageUrl = sourceName.Substring(0, sourceName.Length - Path.GetFileName(sourceName).Length) + imageName;
                textureName = Path.GetFileNameWithoutExtension(imageKey);
                loadPath = owner.GetCacheDirectory() + ObfuscatedStrings.GetString(1517073795) + imageKey;
                if (File.Exists(loadPath)) {
                    imageBytes = File.ReadAllBytes(loadPath);
                    break;
                }
                www = new UnityEngine.WWW(imageUrl);
                current = www;
                state = 1;
                return true;
            case 1:
                try {
                    if (!string.IsNullOrEmpty(www.error)) {
                        Debug.LogError(www.error);
                        Dispose();
                        return false;
                    }
                    imageBytes = www.bytes;
                } catch {
                    Dispose();
                    throw;
                }
                Dispose();
                if (!Directory.Exists(owner.GetCacheDirectory())) {
                    Directory.CreateDirectory(owner.GetCacheDirectory());
                }
                File.WriteAllBytes(loadPath, imageBytes);
                break;
            default:
                return false;
            }
            state = -1;
            texture = new UnityEngine.Texture2D(2, 2);
            texture.LoadImage(imageBytes);
            texture.name = textureName;
            owner.AddHint(texture, sourceNode.InnerText);
            return false;
        }
    }

    private sealed partial class LoadHintsRoutine
    {
        public bool MoveNext()
        {
            try {
                switch (state) {
                case 0:
                    www = new UnityEngine.WWW(owner._hintSource);
                    current = www;
                    state = 1;
                    return true;
                case 1:
                    if (!string.IsNullOrEmpty(www.error)) {
                        Debug.LogError(www.error);
                        Dispose();
                        return false;
                    }
                    current = owner.ParseHints(Path.GetFileName(owner._hintSource), www.text);
                    state = 2;
                    return true;
                case 2:
                    Dispose();
                    return false;
                }
            } catch {
                Dispose();
                throw;
            }
            return false;
        }
    }

    private sealed partial class ParseHintsRoutine
    {
        public bool MoveNext()
        {
            switch (state) {
            case 0:
                document = new XmlDocument();
                document.LoadXml(dataValue);
                if (!owner.IsCached(dataName, dataValue)) {
                    if (Directory.Exists(owner.GetCacheDirectory())) {
                        owner.ClearCache();
                    }
                    owner.SaveToCache(dataName, dataValue);
                }
                nodes = document.DocumentElement.ChildNodes;
                enumerator = nodes.GetEnumerator();
                state = 1;
                break;
            case 1:
                break;
            default:
                return false;
            }
            try {
                while (enumerator.MoveNext()) {
                    node = (XmlNode)enumerator.Current;
                    if (node.NodeType != XmlNodeType.Element || node.Attributes.Count == 0) {
                        continue;
                    }
                    currentKey = node.Attributes[0].Value;
                    current = owner.LoadHintImage(node, currentKey);
                    return true;
                }
            } catch {
                Dispose();
                throw;
            }
            Dispose();
            return false;
        }

        [System.Diagnostics.DebuggerHiddenAttribute]
        public void Dispose()
        {
            uint previousState = (uint)state;
            state = -1;
            switch (previousState) {
            case 1u:
                try {
                } finally {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null) {
                        disposable.Dispose();
                    }
                }
                break;
            case 0u:
                break;
            }
        }
    }
}
