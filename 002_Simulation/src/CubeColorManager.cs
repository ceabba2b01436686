/*
 * Keeps cube views' colour and validity in step with block data. Each visual change goes through
 * CubeLockRegistry: a block for which anpj returns true is not touched but handed to the registry
 * with anpk or anpn. After injection the class listens for detached, changed and removed cube
 * events and unregisters these when the framework is destroyed. Validity uses the per-block
 * counter loh: removal increments it, change decrements it, and the view's isValid flag flips only
 * when the counter moves between 0 and 1.
 */
using Mothership;
using Simulation.Hardware.Weapons;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ESX;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ObjectManagement;
using System;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;

internal sealed class CubeColorManager : IWaitForFrameworkDestruction, IInjectionListener
{
    readonly FasterList<Block> _pendingCubes;

    Action _onColorChanged;

    public CubeColorManager()
    {
        _pendingCubes = new FasterList<Block>();

        // An empty delegate lets SetCubeColor invoke _onColorChanged with no null check.
        _onColorChanged = delegate { };
    }

    /// <summary>
    /// Synchronized locks this instance, so concurrent adds and removes do not lose listeners.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddOnColorChanged( Action listener )
    {
        _onColorChanged += listener;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveOnColorChanged( Action listener )
    {
        _onColorChanged -= listener;
    }

    void IInjectionListener.OnDependenciesInjected()
    {
        EventRegistry.AddCubesDetachedListener(OnCubesDetached);
        EventRegistry.AddCubesChangedListener(ValidateCubes);
        EventRegistry.AddCubesRemovedListener(InvalidateCubes);

        SetupShaderKeywords();
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        EventRegistry.RemoveCubesChangedListener(ValidateCubes);
        EventRegistry.RemoveCubesRemovedListener(InvalidateCubes);
        EventRegistry.RemoveCubesDetachedListener(OnCubesDetached);
    }

    [Inject] internal StructureConnectivity EventRegistry { private get; set; }
    [Inject]
    internal CubeWorld CubeViewProvider
    {
        private get;
        set;
    }

    [Inject] internal CubeLockStore CubeLockRegistry { private get; set; }
    [Inject] internal ColorSelectionModel ShaderColorProvider { get; private set; }
    [Inject] internal WorldSwitchService ColorPalette { get; private set; }

    /// <summary>
    /// Switches two global shader keywords once, right after injection.
    /// </summary>
    void SetupShaderKeywords()
    {
        Shader.DisableKeyword(ObfuscatedStrings.GetString(1517040776));
        Shader.EnableKeyword(ObfuscatedStrings.GetString(1517040766));
    }

    /// <summary>
    /// Detached cubes get the same handling as removed ones.
    /// </summary>
    void OnCubesDetached(FasterList<Block> cubes)
    {
        InvalidateCubes(cubes);
    }

    internal void HandleCubeAdded(Block cube)
    {
    }

    /// <summary>
    /// Takes the colour index and rotation index from the current colour selection, then paints the
    /// view; the lock store is not consulted here.
    /// </summary>
    internal void InitializeCube(Block cube)
    {
        var go = CubeViewProvider.GetCubeObject(cube.position);
        cube.colourIndex = ShaderColorProvider.GetLevel();
        cube.RotationIndex = (byte)ShaderColorProvider.GetCount();
        go.GetComponent<Mothership.CubeColorUpdater>().SetColor(ShaderColorProvider.GetLevel());
    }

    void InvalidateCubes(FasterList<Block> cubes)
    {
        UpdateCubesValidity(cubes, false);
    }

    void ValidateCubes(FasterList<Block> cubes)
    {
        UpdateCubesValidity(cubes, true);
    }

    /// <summary>
    /// Applies the same loh counter rule as UpdateCubesValidity to one cube, found from its local
    /// position; a position with no cell is ignored.
    /// </summary>
    internal void UpdateCubeLockState(GameObject cube, bool value)
    {
        Int3 vec = GridConversion.ToCellIndex(cube.transform.localPosition, TargetType.Player);
        CubeCell cubeCell = CubeViewProvider.GetCubeEntry(vec);

        if (cubeCell == null)
            return;

        var frameCube = cubeCell.GetBlock();

        if ((value && frameCube.loh == 1) || (!value && frameCube.loh == 0))
        {
            if (CubeLockRegistry.anpj(frameCube) == false)
            {
                cube.GetComponent<Mothership.CubeColorUpdater>().isValid = value;
            }
            else
            {
                CubeLockRegistry.anpk(frameCube);
            }
        }

        if (value)
        {
            // The decrement stops at 0, so extra validations cannot push the counter below zero.
            if(frameCube.loh > 0)
            frameCube.loh--;
        }
        else
            frameCube.loh++;
    }

    void UpdateCubesValidity(FasterList<Block> cubes, bool value)
    {
        // Locked cubes are gathered here and passed to anpk in one call after the loop.
        FasterList<Block> lockedCubes = new FasterList<Block>();

        for (int i = 0; i < cubes.Count; i++)
        {
            var cube = cubes[i];
            if ((value && cube.loh == 1) || (!value && cube.loh == 0))
            {
                if (CubeLockRegistry.anpj(cube) == false)
                {
                    var go = CubeViewProvider.GetCubeObject(cubes[i].position);
                    go.GetComponent<Mothership.CubeColorUpdater>().isValid = value;
                }
                else
                    lockedCubes.Add(cube);
            }
            if (value)
            {
                if (cube.loh > 0)
                    cube.loh--;
            }
            else
                cube.loh++;
        }
        if(lockedCubes.Count > 0)
        CubeLockRegistry.anpk(lockedCubes);
    }

    public void SetCubeColor(Block cube, CubeColor color)
    {
        // Listeners are notified before the colour is applied or deferred, locked cubes included.
        _onColorChanged.Invoke();
        if (CubeLockRegistry.anpj(cube) == false)
        {
            var go = CubeViewProvider.GetCubeObject(cube.position);
            go.GetComponent<Mothership.CubeColorUpdater>().SetColor(color);
        }
        else
        {
            CubeLockRegistry.anpn(cube);
        }
    }

    internal void RefreshCubeColors(FasterList<Block> cubes)
    {
        // This shared list is cleared and reused on every call rather than reallocated.
        _pendingCubes.Clear();
        for (int i = 0; i < cubes.Count; i++)
        {
            var cube = cubes[i];
            if (CubeLockRegistry.anpj(cube) == false)
            {
                var go = CubeViewProvider.GetCubeObject(cube.position);
                go.GetComponent<Mothership.CubeColorUpdater>().SetColor(cube.colourIndex);
            }
            else
                _pendingCubes.Add(cube);
        }
        if (_pendingCubes.Count > 0)
            CubeLockRegistry.anpn(_pendingCubes);
    }
}
