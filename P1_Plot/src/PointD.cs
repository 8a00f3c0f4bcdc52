namespace P1_Plot
{
    /// <summary>
    /// One data point of a trace in axis values (double precision).
    /// </summary>
    public struct PointD
    {
        public double X;
        public double Y;

        public PointD(double X, double Y)
        {
            this.X = X;
            this.Y = Y;
        }
    }
}
