/*
 * Names a slot by a list number and a slot number. It compares on both and converts to and from a
 * "list_slot" string and a two-uint message.
 */
using System;

// It consists of two uints - the list ID, and the slot ID.
public class UniqueSlotIdentifier : IEquatable<UniqueSlotIdentifier>, UniqueSlotSerialiser
{
	private uint _list;
	private uint _slot;

	public UniqueSlotIdentifier()
	{
		_list = 0;
		_slot = 0;
	}

	public UniqueSlotIdentifier( UniqueSlotIdentifier copy )
	{
		_list = copy._list;
		_slot = copy._slot;
	}

	public UniqueSlotIdentifier( uint list, uint slot )
	{
		_list = list;
		_slot = slot;
	}

	/// <summary>
	/// Expects the ToString form: "3_7" gives list 3 and slot 7. A string without an underscore
	/// leaves no split[1].
	/// </summary>
	public UniqueSlotIdentifier( string str )
	{
		string[] split = str.Split( new char[] { '_' } );
		_list = uint.Parse( split[0] );
		_slot = uint.Parse( split[1] );
	}

	public bool Equals( UniqueSlotIdentifier other )
	{
		return ( other != null && other._list == this._list && other._slot == this._slot );
	}

	public override bool Equals( object other )
	{
		UniqueSlotIdentifier inv = ( other as UniqueSlotIdentifier );
		if( inv == null )
			return false;
		else
			return ( _list == inv._list && _slot == inv._slot );
	}

	/// <summary>
	/// Only the slot feeds the hash, so ids differing only by list collide but stay consistent with
	/// Equals. A slot of int.MaxValue plus 5 hashes to -5.
	/// </summary>
	public override int GetHashCode()
	{
		if( _slot >= int.MaxValue )
			return -Convert.ToInt32( _slot - int.MaxValue );
		else
			return Convert.ToInt32( _slot );
	}

	public override string ToString()
	{
		return _list + "_" + _slot;
	}

    /// <summary>
    /// The write order, list then slot, must match the read order in DeSerialise.
    /// </summary>
    public void Serialise(SimpleMessageWriter writer)
    {
        writer.WriteUInt(_list);
        writer.WriteUInt(_slot);
    }

    public void DeSerialise(SimpleMessageReader reader)
    {
        _list = reader.ReadUInt();
        _slot = reader.ReadUInt();
    }
}
