using System.Windows;
using System.Windows.Input;

namespace Windy.DragonCurve.Views
{
    /// <summary>
    /// RoutedCommand
    /// </summary>
    public static class DragonCurveCommands
    {
        /// <summary>
        /// Command UpdateDragonCurveCommand
        /// </summary>
        public static readonly RoutedUICommand UpdateDragonCurveCommand 
            = new RoutedUICommand("Update Dragon Curve", "UpdateDragonCurveCommand", typeof(DragonCurveCommands));

        /// <summary>
        /// Command ResetDragonCurveCommand
        /// </summary>
        public static readonly RoutedUICommand ResetDragonCurveCommand
            = new RoutedUICommand("Reset Dragon Curve", "ResetDragonCurveCommand", typeof(DragonCurveCommands));

    }
}
