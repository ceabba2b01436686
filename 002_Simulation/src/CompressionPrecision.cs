public enum CompressionPrecision
{
    Standard = 50,
    k180DegreeHalved = 90,
    k100Percent = 32767
}
