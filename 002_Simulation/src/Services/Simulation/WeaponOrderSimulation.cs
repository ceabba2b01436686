
namespace Services.Simulation
{
	/// <summary>
	/// Contains an ordered sequence of weapon indices ( cube types ).
	/// </summary>
	public sealed class WeaponOrderSimulation : WeaponOrder
    {
        public WeaponOrderSimulation( int[] cubeOrder ) : base( cubeOrder )
        {
        }

		public int WeaponCount()
		{
			int weaponCount = 0;
			for( int i = 0 ; i < _order.Count ; i++ )
			{
                if (_order[i] != 0) weaponCount++;                
            }
            return weaponCount;
		}
    }
}
