using System.Windows;

namespace Windy.DragonCurve
{
    public partial class App : Application
    {
    }
}
