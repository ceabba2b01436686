internal struct TargetTypeComparer : System.Collections.Generic.IEqualityComparer<Simulation.Hardware.Weapons.TargetType> {
    // Determines if two TargetType values are equal.
    public bool Equals(Simulation.Hardware.Weapons.TargetType x, Simulation.Hardware.Weapons.TargetType y) {
        return x == y;
    }

    // Determines the hash code for a TargetType value.
    public int GetHashCode(Simulation.Hardware.Weapons.TargetType targetType) {
        return (int)targetType;
    }
}
