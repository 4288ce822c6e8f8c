/*
 * Fills the window's scheme collection from the exported DragonCurveScheme parts in this assembly
 * before the XAML is loaded.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using System.Windows.Controls;

namespace Windy.DragonCurve
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // Runs before InitializeComponent so Schemes is already filled when the XAML bindings
            // read it.
            InjectObjects();
            InitializeComponent();
        }

        private void InjectObjects()
        {
            using (AssemblyCatalog catalog = new AssemblyCatalog(typeof(DragonCurveScheme).Assembly))
            using (CompositionContainer host = new CompositionContainer(catalog))
            {
                // Imports are satisfied once; the container and catalog are disposed right after,
                // while the imported schemes stay in Schemes.
                host.SatisfyImportsOnce(this);
            }
        }

        [ImportMany(typeof(DragonCurveScheme))]
        public DragonCurveSchemeCollection Schemes { get; set; }
    }
}
