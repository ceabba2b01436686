/*
 * Holds a block's rarity and crafting data: name, batch, recycle and forge costs, and whether it
 * can be recycled, forged or found in a crate. Every value is set once in the constructor through
 * private setters, so other code can only read it.
 */
using UnityEngine;

public class CubeRarityData
{
	private string _name;

	private Loot.CubeRarity _rarity;

	private uint _batch;

	private uint _recycleCost;

	private int _forgeCost;

	private bool _canBeRecycled;

	private bool _canBeForged;

	private bool _inCrate;

	/// <summary>
	/// The recycle cost is unsigned while the forge cost is a signed int, so callers pass them as
	/// different types.
	/// </summary>
	public CubeRarityData(string name, Loot.CubeRarity rarity, uint batch, uint recycleCost, int forgeCost, bool canBeRecycled, bool canBeForged, bool inCrate)
	{
		SetName(name);
		SetRarity(rarity);
		SetBatch(batch);
		SetRecycleCost(recycleCost);
		SetForgeCost(forgeCost);
		SetCanBeRecycled(canBeRecycled);
		SetCanBeForged(canBeForged);
		SetInCrate(inCrate);
	}

	public string name
	{
		get
		{
			return _name;
		}
	}

	private void SetName(string value)
	{
		_name = value;
	}

	public Loot.CubeRarity rarity
	{
		get
		{
			return _rarity;
		}
	}

	private void SetRarity(Loot.CubeRarity value)
	{
		_rarity = value;
	}

	public uint batch
	{
		get
		{
			return _batch;
		}
	}

	private void SetBatch(uint value)
	{
		_batch = value;
	}

	public uint recycleCost
	{
		get
		{
			return _recycleCost;
		}
	}

	private void SetRecycleCost(uint value)
	{
		_recycleCost = value;
	}

	public int forgeCost
	{
		get
		{
			return _forgeCost;
		}
	}

	private void SetForgeCost(int value)
	{
		_forgeCost = value;
	}

	public bool canBeRecycled
	{
		get
		{
			return _canBeRecycled;
		}
	}

	private void SetCanBeRecycled(bool value)
	{
		_canBeRecycled = value;
	}

	public bool canBeForged
	{
		get
		{
			return _canBeForged;
		}
	}

	private void SetCanBeForged(bool value)
	{
		_canBeForged = value;
	}

	public bool inCrate
	{
		get
		{
			return _inCrate;
		}
	}

	private void SetInCrate(bool value)
	{
		_inCrate = value;
	}
}
