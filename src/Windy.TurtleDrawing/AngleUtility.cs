/*
 * Extension helpers convert angles between degrees and radians and wrap them into [-180, 180)
 * degrees or [-π, π) radians.
 */
namespace Windy.TurtleDrawing
{
  using System;

  public static class AngleUtility
  {
    public static double ToDegree(this double radian)
    {
      return radian * 180 / Math.PI;
    }

    public static double ToRadian(this double degree)
    {
      return degree * Math.PI / 180;
    }

    public static double NormalizeAngleDegree(this double degree)
    {
      // Whole turns are subtracted or added in a loop, so 540 becomes 180 and then -180, and 180
      // itself maps to -180.
      while (degree >= 180)
        degree -= 360;

      while (degree < -180)
        degree += 360;

      return degree;
    }

    public static double NormalizeAngleRadian(this double radian)
    {
      while (radian >= Math.PI)
        radian -= Math.PI * 2;

      while (radian < -Math.PI)
        radian += Math.PI * 2;

      return radian;
    }
  }
}
