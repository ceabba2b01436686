using System.Collections.Generic;

internal sealed class TrieNode
{
    public readonly char aeye;
    public bool aeyf;
    public readonly List<TrieNode> aeyg = new List<TrieNode>();

    public TrieNode(char letter)
    {
        aeye = letter;
    }
}
