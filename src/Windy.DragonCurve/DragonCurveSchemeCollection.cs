/*
 * An observable list of curve schemes, so views bound to it see items being added and removed.
 */
using System.Collections.ObjectModel;

namespace Windy.DragonCurve
{
    public class DragonCurveSchemeCollection : ObservableCollection<DragonCurveScheme>
    {
        public DragonCurveSchemeCollection()
            : base()
        {
            
        }
    }
}
