/// <summary>
/// Easing curves over time t of duration d, from start b by change c, each reaching b+c at t = d:
/// Linear(1, 0, 10, 4) gives 2.5. QuadEaseInOut joins two parabolas at the midpoint, and
/// BounceEaseOut is four parabolic pieces.
/// </summary>
public static class Easing
{
    public static double Linear(double t, double b, double c, double d)
    {
        return c * t / d + b;
    }

    public static double QuadEaseInOut(double t, double b, double c, double d)
    {
        if ((t /= d / 2) < 1)
            return c / 2 * t * t + b;
        return -c / 2 * ((--t) * (t - 2) - 1) + b;
    }

    public static double BounceEaseOut(double t, double b, double c, double d)
    {
        if ((t /= d) < (1 / 2.75))
            return c * (7.5625 * t * t) + b;
        else if (t < (2 / 2.75))
            return c * (7.5625 * (t -= (1.5 / 2.75)) * t + .75) + b;
        else if (t < (2.5 / 2.75))
            return c * (7.5625 * (t -= (2.25 / 2.75)) * t + .9375) + b;
        else
            return c * (7.5625 * (t -= (2.625 / 2.75)) * t + .984375) + b;
    }
}
