using System.Collections.Generic;
using Svelto.DataStructures;
using Svelto.IoC;
using UnityEngine;

internal sealed class CubeLockStore : azd
{
    readonly HashSet<Block> _lockedBlocks = new HashSet<Block>();
    readonly FasterList<Block> _pendingValidity = new FasterList<Block>();
    readonly FasterList<Block> _pendingColours = new FasterList<Block>();

    [Inject]
    internal CubeWorld CubeViews { private get; set; }

    [Inject]
    internal CubeColorManager CubeColours { private get; set; }

    [Inject]
    internal MachineLoadController MachineLoader { private get; set; }

    public bool srj()
    {
        return _lockedBlocks.Count > 0;
    }

    public IList<Block> srk()
    {
        return new List<Block>(_lockedBlocks);
    }

    public void srl()
    {
        _lockedBlocks.Clear();
        Refresh();
    }

    public void AddBlock(Block block)
    {
        if (MachineLoader.IsLoading())
            _lockedBlocks.Add(block);
    }

    public void RemoveBlock(Block block)
    {
        _lockedBlocks.Remove(block);
        _pendingValidity.Remove(block);
        _pendingColours.Remove(block);
    }

    public bool anpj(Block block)
    {
        return _lockedBlocks.Contains(block);
    }

    public void anpk(Block block)
    {
        if (!_pendingValidity.Contains(block))
            _pendingValidity.Add(block);
    }

    public void anpk(FasterList<Block> blocks)
    {
        for (int i = 0; i < blocks.Count; i++)
            anpk(blocks[i]);
    }

    public void anpn(Block block)
    {
        if (!_pendingColours.Contains(block))
            _pendingColours.Add(block);
    }

    public void anpn(FasterList<Block> blocks)
    {
        for (int i = 0; i < blocks.Count; i++)
            anpn(blocks[i]);
    }

    public void Refresh()
    {
        if (_lockedBlocks.Count == 0)
            return;

        _lockedBlocks.Clear();

        for (int i = 0; i < _pendingValidity.Count; i++)
        {
            Block block = _pendingValidity[i];
            GameObject cube = CubeViews.GetCubeObject(block.position);
            if (cube != null)
                cube.GetComponent<Mothership.CubeColorUpdater>().isValid = block.loh == 0;
        }
        _pendingValidity.Clear();

        if (_pendingColours.Count > 0)
        {
            FasterList<Block> colours = new FasterList<Block>(_pendingColours.ToArray());
            _pendingColours.Clear();
            CubeColours.RefreshCubeColors(colours);
        }
    }

    public void anpg()
    {
        _lockedBlocks.Clear();
        _pendingValidity.Clear();
        _pendingColours.Clear();
    }
}
