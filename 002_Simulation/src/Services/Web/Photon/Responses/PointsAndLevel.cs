namespace Services.Web.Photon.Responses
{
    internal sealed class PointsAndLevel
    {
        public readonly int level;
        public readonly string name;
        public readonly int points;

        public PointsAndLevel(int level, string name, int points)
        {
            this.level = level;
            this.name = name;
            this.points = points;
        }
    }
}
