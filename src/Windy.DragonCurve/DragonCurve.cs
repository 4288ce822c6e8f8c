/*
 * Keeps a curve's current symbol string as a linked list, rewrites it step by step and draws it,
 * all according to a DragonCurveScheme. ConfigureCurve must load a valid scheme before Update,
 * Reset or drawing do anything. It builds the curve and plot transformations and loads the
 * scheme's initial symbols. Update walks the list with the shared DragonCurveSymbolEnumerator and
 * edits nodes in place through a CachedTransformSink. Every change to the symbols resets that
 * enumerator and drops the cached Geometry and Path, which a Turtle rebuilds lazily on the next
 * read; PropertyChanged announces each change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Contracts;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Windy.Transformations;
using Windy.TurtleDrawing;
using NLog;

namespace Windy.DragonCurve
{
    public class DragonCurve : INotifyPropertyChanged
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Replaced as a whole by UpdateSymbols and edited node by node by Update; the enumerator
        /// reads this field through its owner, so it always walks the current list.
        /// </summary>
        protected LinkedList<Symbols> symbols;
        /// <summary>
        /// A single enumerator for the life of the curve, so only one walk over the symbols can run
        /// at a time.
        /// </summary>
        protected DragonCurveSymbolEnumerator symbolEnumerator;

        public DragonCurveScheme Scheme { get; private set; }

        public bool IsInitialized
        {
            get { return this.Scheme != null; }
        }

        public Transformation<Symbols, LinkedListNode<Symbols>, Symbols> CurveRules { get; private set; }

        public Transformation<Symbols, Symbols, Action<DragonCurve, Turtle>> PlotRules { get; private set; }

        public double StepAngle { get; private set; }

        /// <summary>
        /// Used as the turtle's starting position when Geometry is built.
        /// </summary>
        private Point startPoint = new Point(50, 50);

        public DragonCurve()
        {
            // Setting StepLength through the property raises PropertyChanged, but no handler can
            // be attached yet inside the constructor.
            this.symbolEnumerator = new DragonCurveSymbolEnumerator(this);
            StepLength = 10;
        }

        public DragonCurve(DragonCurveScheme scheme)
            : this()
        {
            ConfigureCurve(scheme);
        }

        /// <summary>
        /// An invalid scheme throws before any state changes. A null scheme only clears Scheme,
        /// which makes IsInitialized false, while the old rules, angle and symbols stay in their
        /// fields.
        /// </summary>
        public void ConfigureCurve(DragonCurveScheme scheme)
        {
            if (scheme != null && !scheme.IsValid)
            {
                throw new ArgumentException("scheme is not valid", "scheme");
            }
            Scheme = scheme;
            if (Scheme != null)
            {
                logger.Info("Loading Scheme \"{0}\"", Scheme.Name);
                // Curve rules match on a node's Value but receive the node itself, so the sink
                // callbacks can edit the list around that node.
                CurveRules = new Transformation<Symbols, LinkedListNode<Symbols>, Symbols>(li => li.Value, scheme.CurveRules);
                PlotRules = new Transformation<Symbols, Symbols, Action<DragonCurve, Turtle>>(s => s, scheme.PlotRules);
                // The .Value access cannot fail here, because IsValid requires StepAngle to have a
                // value.
                StepAngle = scheme.StepAngle.Value;
                UpdateSymbols(scheme.InitialSymbols);
                logger.Info("Load Scheme \"{0}\" Succeeded", Scheme.Name);
            }
            else
            {
                logger.Info("Scheme is Cleared");
            }
        }

        public void SetSymbols(params Symbols[] symbols)
        {
            if (symbols == null) throw new ArgumentNullException("symbols", "symbols is null");
            UpdateSymbols(symbols);
        }

        public void SetSymbols(IEnumerable<Symbols> symbols)
        {
            if (symbols == null) throw new ArgumentNullException("symbols", "symbols is null");
            UpdateSymbols(symbols);
        }

        protected void UpdateSymbols(IEnumerable<Symbols> list)
        {
            // Copies the input into a new list, so later changes to the caller's collection do not
            // reach the curve.
            this.symbols = new LinkedList<Symbols>(list);

            NotifySymbolChanged();
        }

        public IEnumerable<Symbols> Symbols
        {
            get { return this.symbols; }
        }

        /// <summary>
        /// Performs one rewriting step. Each node is passed to the curve rules, and the sink turns
        /// each rule result into edits on the same list. When no scheme is loaded it only logs a
        /// warning, and no event is raised.
        /// </summary>
        public void Update()
        {
            logger.Info("Begin Update Dragon Curve");
            if (! IsInitialized)
            {
                logger.Warn("Dragon Curve is not initialized");
                return;
            }

            logger.Debug("Symbols Before: {0}", Symbols.ToSymbolString());
            using (var sink = new CachedTransformSink<LinkedListNode<Symbols>, Symbols>())
            {
                // Void and mono results are replayed after the walk, so their nodes can go at once.
                sink.SetupVoidTransformSink((index, input) =>
                    {
                        logger.Info("{0} is removed", input.Value.ToSymbolString());
                        symbols.Remove(input);
                    }).SetupMonoTransformSink((index, input, output) =>
                    {
                        if (input.Value != output)
                        {
                            logger.Trace("{0} is replaced by {1}", input.Value.ToSymbolString(), output.ToSymbolString());
                            // Inserting the replacement after the old node and then removing the
                            // old node keeps the symbol in its position.
                            symbols.AddAfter(input, output);
                            symbols.Remove(input);
                        }
                        else
                        {
                            logger.Trace("{0} is not changed", input.Value.ToSymbolString());
                        }
                    }).SetupVaryTransformSink((index, input, output, addAction) =>
                    {
                        logger.Info("{0} is replaced by {1}", input.Value.ToSymbolString(), output.ToSymbolString());
                        // Each symbol goes directly before the original node, so the output keeps
                        // its order. For example, X with output X + Y F + ends as X + Y F + X, and
                        // the queued removal then drops the trailing original X.
                        foreach (var symbol in output)
                        {
                            addAction(() => symbols.AddBefore(input, symbol));
                        }
                        addAction(()=>symbols.Remove(input));
                    });

                // The enumerator is reset inside GetEnumerator, so every Update walks from the
                // first node.
                CurveRules.ApplyTo(this.symbolEnumerator, sink);
            }
            logger.Debug("Symbols After: {0}", Symbols.ToSymbolString());

            logger.Info("End Update Dragon Curve");
            NotifySymbolChanged();
        }

        public void Reset()
        {
            logger.Info("Reset Dragon Curve");
            if (!IsInitialized)
            {
                logger.Warn("Dragon Curve is not initialized");
                return;
            }

            // Goes back to the scheme's initial symbols; UpdateSymbols then clears the cached
            // drawing.
            UpdateSymbols(Scheme.InitialSymbols);
        }

        /// <summary>
        /// Dropping both caches and raising change events makes bound views read Geometry and Path
        /// again, which rebuilds them.
        /// </summary>
        public void Refresh()
        {
            geometry = null;
            path = null;
            Notify("Geometry");
            Notify("Path");
        }

        protected IEnumerable<Action<DragonCurve, Turtle>> BuildDrawActions()
        {
            if (!IsInitialized)
                throw new InvalidOperationException();
            // Turns each symbol into a draw action, in list order.
            return PlotRules.ApplyTo(symbols);
        }

        private double stepLength;

        public double StepLength
        {
            get { return stepLength; }
            set
            {
                if (stepLength == value)
                    return;
                stepLength = value;
                Notify("StepLength");
            }
        }

        public Point StartPoint
        {
            get { return startPoint; }
            set
            {
                if (startPoint == value)
                    return;
                startPoint = value;
                Notify("StartPoint");
            }
        }

        /// <summary>
        /// Built lazily by the Geometry getter and frozen after drawing; it stays cached until
        /// Refresh clears it.
        /// </summary>
        private StreamGeometry geometry;

        public Geometry Geometry
        {
            get
            {
                if (! IsInitialized)
                {
                    logger.Info("Geometry is not fetched: Dragon Curve is not initialized.");
                    return null;
                }
                if (geometry == null)
                {
                    logger.Info("Create new Geometry");
                    logger.Trace("Create StreamGeometry");
                    geometry = new StreamGeometry();
                    // The turtle starts at StartPoint with heading 0 and is disposed before the
                    // geometry is frozen.
                    using (var turtle = TurtleFactory.CreateTurtle(geometry, StartPoint, 0))
                    {
                        foreach (var action in BuildDrawActions())
                        {
                            logger.Trace("Draw Action");
                            action(this, turtle);
                        }
                    }
                    logger.Trace("Freeze Geometry");
                    // A frozen geometry can no longer change.
                    geometry.Freeze();
                }
                logger.Info("Geometry is fetched.");
                return geometry;
            }
        }

        private Path path;

        public Path Path
        {
            get
            {
                if (!IsInitialized)
                    return null;
                if (path == null)
                {
                    // The Path is created once and gets whatever Geometry returns at that moment;
                    // Refresh discards it together with the geometry.
                    path = new Path();
                    path.Data = Geometry;
                }
                return path;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void Notify(string propertyName)
        {
            logger.Info("Property {0} changed", propertyName);
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Resetting the enumerator here means the next walk starts at the first node of the new or
        /// edited list.
        /// </summary>
        protected void NotifySymbolChanged()
        {
            logger.Info("Symbols Updated: {0}", this.Symbols.ToSymbolString());
            this.symbolEnumerator.Reset();
            Refresh();
        }

        /// <summary>
        /// Acts as both the enumerable and its own enumerator. The typed GetEnumerator resets and
        /// returns the same instance, while the non-generic one returns it without resetting.
        /// </summary>
        protected class DragonCurveSymbolEnumerator : IEnumerable<LinkedListNode<Symbols>>, IEnumerator<LinkedListNode<Symbols>>
        {
            private DragonCurve curve;
            /// <summary>
            /// Separates a fresh start, where Current is null before the first node, from a
            /// finished walk, where Current has become null past the last node.
            /// </summary>
            private bool reseted = true;

            public DragonCurveSymbolEnumerator(DragonCurve curve)
            {
                this.curve = curve;
                reseted = true;
            }

            protected LinkedList<Symbols> Symbols
            {
                get { return curve.symbols; }
            }

            public IEnumerator<LinkedListNode<Symbols>> GetEnumerator()
            {
                Reset();
                return this;
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return this;
            }

            public LinkedListNode<Symbols> Current { get; private set; }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            /// <summary>
            /// After a reset it moves to the first node. An empty list returns false at once. Once
            /// the walk has passed the end it keeps returning false until Reset is called.
            /// </summary>
            public bool MoveNext()
            {
                if (Current == null)
                {
                    if (reseted)
                    {
                        Current = this.Symbols.First;
                        reseted = false;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    Current = Current.Next;
                }
                return Current != null;
            }

            public void Reset()
            {
                reseted = true;
                Current = null;
            }

            public void Dispose()
            {
            }
        }
    }
}
