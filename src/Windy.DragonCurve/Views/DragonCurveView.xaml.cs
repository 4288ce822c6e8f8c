/*
 * A control that owns a DragonCurve model and draws its geometry in a Path placed inside
 * PathContainer. Its dependency properties for scheme, step length, brush, thickness and start
 * point push their values into the model and usually call Refresh. The model's PropertyChanged
 * events come back the other way: they copy step length and start point into those properties and
 * redraw the Path when Geometry changes. Equality checks on both sides end the two-way round
 * trips. The Update and Reset commands act on the model and are enabled only once the model is
 * initialized.
 */
using NLog;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Windy.DragonCurve.Views
{
    /// <summary>
    /// Interaction logic for DragonCurveView.xaml
    /// </summary>
    public partial class DragonCurveView : UserControl
    {
        static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// This property has no default, so the model is configured only when a scheme is actually
        /// set.
        /// </summary>
        public static readonly DependencyProperty DragonCurveSchemeProperty
            = DependencyProperty.Register("DragonCurveScheme", typeof(DragonCurveScheme), typeof(DragonCurveView),
                                          new UIPropertyMetadata(OnDragonCurveSchemeChanged));

        public DragonCurveScheme DragonCurveScheme
        {
            get { return (DragonCurveScheme)GetValue(DragonCurveSchemeProperty); }
            set { SetValue(DragonCurveSchemeProperty, value); }
        }

        /// <summary>
        /// The new scheme is handed to ConfigureCurve before the instance event is raised, so
        /// handlers see a curve that is already configured.
        /// </summary>
        public static void OnDragonCurveSchemeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as DragonCurveView;
            var scheme = e.NewValue as DragonCurveScheme;
            view.DragonCurve.ConfigureCurve(scheme);

            view.OnDragonCurveSchemeChanged(e);
        }

        /// <summary>
        /// Called when [dragon curve scheme changed].
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        public virtual void OnDragonCurveSchemeChanged(DependencyPropertyChangedEventArgs e)
        {
            if (DragonCurveSchemeChanged != null)
                DragonCurveSchemeChanged(this, e);
        }

        /// <summary>
        /// Occurs when [dragon curve scheme changed].
        /// </summary>
        public event DependencyPropertyChangedEventHandler DragonCurveSchemeChanged;

        /// <summary>
        /// The default of 10 reaches the model only when the value changes, because the callback
        /// does not run for the default.
        /// </summary>
        public static readonly DependencyProperty StepLengthProperty
            = DependencyProperty.Register("StepLength", typeof(double), typeof(DragonCurveView),
                                          new UIPropertyMetadata(10.0, OnStepLengthChanged));

        public double StepLength
        {
            get { return (double)GetValue(StepLengthProperty); }
            set { SetValue(StepLengthProperty, value); }
        }

        /// <summary>
        /// Writes the new length into the model and redraws. If the model reports StepLength back,
        /// OnDragonCurveStepLengthChanged finds the values equal and stops there.
        /// </summary>
        public static void OnStepLengthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as DragonCurveView;
            view.DragonCurve.StepLength = (double)e.NewValue;
            view.DragonCurve.Refresh();
            view.OnStepLengthChanged(e);
        }

        /// <summary>
        /// Copies the model's length back only when it differs. Setting StepLength runs
        /// OnStepLengthChanged again, which writes the same value to the model, so this check is
        /// what ends the loop.
        /// </summary>
        private void OnDragonCurveStepLengthChanged()
        {
            if (DragonCurve.StepLength != StepLength)
                StepLength = DragonCurve.StepLength;
        }

        /// <summary>
        /// Called when [step length changed].
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        public virtual void OnStepLengthChanged(DependencyPropertyChangedEventArgs e)
        {
            if (StepLengthChanged != null)
                StepLengthChanged(this, e);
        }

        /// <summary>
        /// Occurs when [step length changed].
        /// </summary>
        public event DependencyPropertyChangedEventHandler StepLengthChanged;

        public static readonly DependencyProperty CurveBrushProperty
            = DependencyProperty.Register("CurveBrush", typeof(Brush), typeof(DragonCurveView),
                                          new UIPropertyMetadata(Brushes.Black, OnCurveBrushChanged));

        public Brush CurveBrush
        {
            get { return (Brush)GetValue(CurveBrushProperty); }
            set { SetValue(CurveBrushProperty, value); }
        }

        /// <summary>
        /// The model does not store the brush. The Path picks up CurveBrush only in UpdateCurve,
        /// which runs when the model reports a change to Geometry.
        /// </summary>
        public static void OnCurveBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as DragonCurveView;
            view.DragonCurve.Refresh();
            view.OnCurveBrushChanged(e);
        }

        /// <summary>
        /// Called when [curve brush changed].
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        public virtual void OnCurveBrushChanged(DependencyPropertyChangedEventArgs e)
        {
            if (CurveBrushChanged != null)
                CurveBrushChanged(this, e);
        }

        /// <summary>
        /// Occurs when [curve brush changed].
        /// </summary>
        public event DependencyPropertyChangedEventHandler CurveBrushChanged;

        public static readonly DependencyProperty CurveThicknessProperty
            = DependencyProperty.Register("CurveThickness", typeof(double), typeof(DragonCurveView),
                                          new UIPropertyMetadata(1.0, OnCurveThicknessChanged));

        /// <summary>
        /// A copy of the property value. Only OnCurveThicknessChanged updates it, and the getter
        /// reads this field instead of GetValue, so its starting value has to match the registered
        /// default of 1.0.
        /// </summary>
        private double curveThickness = 1.0;

        public double CurveThickness
        {
            get { return curveThickness; }
            set { SetValue(CurveThicknessProperty, value); }
        }

        /// <summary>
        /// The field is updated before Refresh so that UpdateCurve reads the new thickness.
        /// </summary>
        public static void OnCurveThicknessChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as DragonCurveView;
            view.curveThickness = (double)e.NewValue;
            view.DragonCurve.Refresh();
            view.OnCurveThicknessChanged(e);
        }

        /// <summary>
        /// Called when [curve thickness changed].
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        public virtual void OnCurveThicknessChanged(DependencyPropertyChangedEventArgs e)
        {
            if (CurveThicknessChanged != null)
                CurveThicknessChanged(this, e);
        }

        /// <summary>
        /// Occurs when [curve thickness changed].
        /// </summary>
        public event DependencyPropertyChangedEventHandler CurveThicknessChanged;

        public static readonly DependencyProperty StartPointXProperty
            = DependencyProperty.Register("StartPointX", typeof(double), typeof(DragonCurveView),
                                          new UIPropertyMetadata(50.0, OnStartPointXChanged));

        /// <summary>
        /// Mirrors the StartPointX property, just as curveThickness does. Its starting value of 50
        /// matches the registered default.
        /// </summary>
        private double startPointX = 50.0;

        public double StartPointX
        {
            get { return startPointX; }
            set { SetValue(StartPointXProperty, value); }
        }

        /// <summary>
        /// The field must change before SaveStartPoint runs, because SaveStartPoint compares the
        /// getters, and the getters return these fields.
        /// </summary>
        public static void OnStartPointXChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as DragonCurveView;
            view.startPointX = (double)e.NewValue;
            view.SaveStartPoint();
            view.OnStartPointXChanged(e);
        }

        /// <summary>
        /// Called when [start point X changed].
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        public virtual void OnStartPointXChanged(DependencyPropertyChangedEventArgs e)
        {
            if (StartPointXChanged != null)
                StartPointXChanged(this, e);
        }

        /// <summary>
        /// Occurs when [start point X changed].
        /// </summary>
        public event DependencyPropertyChangedEventHandler StartPointXChanged;

        public static readonly DependencyProperty StartPointYProperty
            = DependencyProperty.Register("StartPointY", typeof(double), typeof(DragonCurveView),
                                          new UIPropertyMetadata(50.0, OnStartPointYChanged));

        private double startPointY = 50.0;

        public double StartPointY
        {
            get { return startPointY; }
            set { SetValue(StartPointYProperty, value); }
        }

        /// <summary>
        /// Works the same way as the X callback and shares SaveStartPoint with it.
        /// </summary>
        public static void OnStartPointYChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var view = d as DragonCurveView;
            view.startPointY = (double)e.NewValue;
            view.SaveStartPoint();
            view.OnStartPointYChanged(e);
        }

        /// <summary>
        /// Called when [start point Y changed].
        /// </summary>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        public virtual void OnStartPointYChanged(DependencyPropertyChangedEventArgs e)
        {
            if (StartPointYChanged != null)
                StartPointYChanged(this, e);
        }

        /// <summary>
        /// Occurs when [start point Y changed].
        /// </summary>
        public event DependencyPropertyChangedEventHandler StartPointYChanged;

        
        #region Dragon Curve fields

        /// <summary>
        /// UpdateCurve writes to DragonCurvePath, so the Path is created and shown before the
        /// handler for model events is attached.
        /// </summary>
        public DragonCurveView()
            : base()
        {
            InitializeComponent();

            DragonCurvePath = new Path();
            PathContainer.Content = DragonCurvePath;

            this.DragonCurve = new DragonCurve();
            this.DragonCurve.PropertyChanged += DragonCurve_PropertyChanged;
        }

        /// <summary>
        /// Set once in the constructor and then driven only through the dependency properties and
        /// the commands.
        /// </summary>
        public DragonCurve DragonCurve { get; private set; }
        public Path DragonCurvePath { get; private set; }

        /// <summary>
        /// Shared by both commands. It enables them once the model reports IsInitialized and marks
        /// the query handled so it does not route further up.
        /// </summary>
        private void DragonCurveCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = DragonCurve.IsInitialized;
            logger.Info("Can DragonCurveCommand Execute: {0}", e.CanExecute);
            e.Handled = true;
        }

        /// <summary>
        /// Nothing is redrawn here; the Path changes only when the model reports Geometry. Reset
        /// below works the same way.
        /// </summary>
        private void UpdateDragonCurveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.DragonCurve.Update();
        }

        private void ResetDragonCurveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.DragonCurve.Reset();
        }

        /// <summary>
        /// Dispatches model notifications by literal property name. Other names are ignored, so
        /// renaming one of these model properties silently breaks that part of the sync.
        /// </summary>
        public void DragonCurve_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "StepLength":
                    OnDragonCurveStepLengthChanged();
                    break;
                case "Geometry":
                    UpdateCurve();
                    break;
                case "StartPoint":
                    UpdateStartPoint();
                    break;
            }
        }

        private void UpdateStartPoint()
        {
            // Each axis is copied only if it differs; setting X calls SaveStartPoint, which pushes
            // back the old Y, so the model's point is read once before either axis is set.
            var point = DragonCurve.StartPoint;
            if (StartPointX != point.X)
                StartPointX = point.X;

            if (StartPointY != point.Y)
                StartPointY = point.Y;
        }

        /// <summary>
        /// Pushes the point to the model only when an axis differs. This way a change that came
        /// from the model and was copied back by UpdateStartPoint stops here instead of refreshing
        /// again.
        /// </summary>
        private void SaveStartPoint()
        {
            if (StartPointX != DragonCurve.StartPoint.X || StartPointY != DragonCurve.StartPoint.Y)
            {
                DragonCurve.StartPoint = new Point(StartPointX, StartPointY);
                DragonCurve.Refresh();
            }
        }

        /// <summary>
        /// Sets geometry, brush and thickness together, so a new brush or thickness shows only
        /// after the next Geometry notification.
        /// </summary>
        private void UpdateCurve()
        {
            DragonCurvePath.Data = DragonCurve.Geometry;
            DragonCurvePath.Stroke = CurveBrush;
            DragonCurvePath.StrokeThickness = CurveThickness;
        }
        #endregion
    }
}
