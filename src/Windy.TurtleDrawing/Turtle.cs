/*
 * A Turtle draws a path into a StreamGeometryContext by tracking a position and a heading. After
 * StartTrack, each change of Position emits a LineTo, which is stroked or invisible depending on
 * IsPloting. The heading is stored as normalized degrees, and the radian property converts through
 * it. Relative moves use cosine and sine of the heading, so with WPF's downward y axis a positive
 * turn rotates clockwise on screen. Close ends the context.
 */
namespace Windy.TurtleDrawing
{
  using System;
  using System.Windows.Media;
  using System.Windows;

  public class Turtle : IDisposable
  {
    protected StreamGeometryContext Context;

    public bool IsInitialized
    {
      get;
      protected set;
    }

    /// <summary>
    /// Leaves the turtle uninitialized, so Position changes only update the point and emit no
    /// segment until StartTrack begins a figure.
    /// </summary>
    public Turtle(StreamGeometryContext context)
    {
      this.Context = context;
      IsInitialized = false;
    }

    public Turtle(StreamGeometryContext context, Point startPoint, double direction = 0, bool isPloting = true, bool isFilled = false, bool isClosed = false)
      : this(context)
    {
      this.Context = context;
      this.StartTrack(startPoint, direction, isPloting, isFilled, isClosed);
    }

    public void StartTrack(Point startPoint, double direction = 0, bool isPloting = true, bool isFilled = false, bool isClosed = false)
    {
      // This is cleared first so that setting Position below does not emit a LineTo to the start
      // point. BeginFigure then starts the new figure there.
      IsInitialized = false;
      this.Position = startPoint;
      this.DirectionRadian = direction;
      this.IsFilled = isFilled;
      this.IsClosed = isClosed;
      this.IsPloting = isPloting;
      this.Context.BeginFigure(startPoint, isFilled, isClosed);
      IsInitialized = true;
    }

    public bool IsFilled
    {
      get;
      private set;
    }

    public bool IsClosed
    {
      get;
      private set;
    }

    public bool IsPloting
    {
      get;
      set;
    }

    private Point position;
    public Point Position
    {
      get
      {
        return this.position;
      }
      set
      {
        // Assigning the current point emits nothing, so a zero-distance move adds no segment.
        if (this.Position == value)
          return;

        this.position = value;

        if (IsInitialized)
          this.Context.LineTo(value, this.IsPloting, false);
      }
    }

    public double DirectionRadian
    {
      get
      {
        return AngleUtility.ToRadian(this.DirectionDegree);
      }
      set
      {
        DirectionDegree = AngleUtility.ToDegree(value);
      }
    }

    private double directionDegree;
    public double DirectionDegree
    {
      get
      {
        return this.directionDegree;
      }
      set
      {
        this.directionDegree = AngleUtility.NormalizeAngleDegree(value);
      }
    }

    public void TurnRadian(double angle)
    {
      this.DirectionRadian += angle;
    }

    public void TurnDegree(double angle)
    {
      this.DirectionDegree += angle;
    }

    public void TurnTo(double angle)
    {
      this.DirectionRadian = angle;
    }

    public void TurnToDegree(double angle)
    {
      this.DirectionDegree = angle;
    }

    public void MoveTo(Point position)
    {
      this.Position = position;
    }

    public void MoveHorizontal(double xOffset)
    {
      this.Position = new Point(this.Position.X + xOffset, this.Position.Y);
    }

    public void MoveVertial(double yOffset)
    {
      this.Position = new Point(this.Position.X, this.Position.Y + yOffset);
    }

    public void MoveForward(double distance)
    {
      this.MoveInteral(distance, 0);
    }

    public void MoveBackward(double distance)
    {
      this.MoveInteral(distance, 180);
    }

    public void MoveLeft(double distance)
    {
      this.MoveInteral(distance, -90);
    }

    public void MoveRight(double distance)
    {
      this.MoveInteral(distance, +90);
    }

    protected void MoveInteral(double distance, double angleOffset)
    {
      // The offset is in degrees: 0 is forward, 180 is back, -90 is left and +90 is right. For
      // example, with heading 0, MoveRight(10) uses 90° and adds about (0, 10).
      var dir = AngleUtility.ToRadian(DirectionDegree + angleOffset);
      this.Position = new Point(this.Position.X + distance * Math.Cos(dir), this.Position.Y + distance * Math.Sin(dir));
    }

    #region IDisposable Members


    public void Close()
    {
      // Dispose routes here, so a using block around the turtle ends writing to the geometry.
      this.Context.Close();
    }

    void IDisposable.Dispose()
    {
      this.Close();
    }

    #endregion
  }
}
