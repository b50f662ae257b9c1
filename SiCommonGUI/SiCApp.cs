/*
 * The program's WPF application. It is created with the culture and region that the program's entry chose and
 * makes them current: stored in the configuration, the language manager's, the threads' and the one WPF formats
 * with. InitializeComponent merges the common dictionaries into the application's resources. On start-up it
 * shows the product's main window: the one class in the entry assembly that derives from SiCCommonMainWindow,
 * since the framework cannot name it. When the application ends, the configuration is saved.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using FenraNo.Manager;
using SiCommonGUI.Managers;

namespace SiCommonGUI
{
    public class SiCApp : Application
    {
        public SiCApp(string culture, string region)
        {
            SiCConfigurationManager.ApplyStartCultureAndRegion(culture, region);

            CultureInfo currentCulture = SiCLanguageManager.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = currentCulture;
            Thread.CurrentThread.CurrentUICulture = currentCulture;
            CultureInfo.DefaultThreadCurrentCulture = currentCulture;
            CultureInfo.DefaultThreadCurrentUICulture = currentCulture;
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement),
                new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(currentCulture.IetfLanguageTag)));
        }

        public void InitializeComponent()
        {
            ShutdownMode = ShutdownMode.OnMainWindowClose;

            // On duplicate keys WPF uses the dictionary merged last.
            Resources.MergedDictionaries.Add((ResourceDictionary)LoadComponent(new Uri("/SiCommonResources;component/SiCommonResources.xaml", UriKind.Relative)));
            Resources.MergedDictionaries.Add((ResourceDictionary)LoadComponent(new Uri("/SiCommonResources;component/SiCommonCoreResources.xaml", UriKind.Relative)));
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            Window mainWindow = (Window)Activator.CreateInstance(FindMainWindowType());
            MainWindow = mainWindow;
            mainWindow.Show();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            SiCConfigurationManager.Instance.Deinitialize();
            base.OnExit(e);
        }

        private static Type FindMainWindowType()
        {
            Assembly entryAssembly = Assembly.GetEntryAssembly();
            Type windowType = entryAssembly.GetTypes()
                .FirstOrDefault(t => typeof(SiCCommonMainWindow).IsAssignableFrom(t) && !t.IsAbstract);

            if (windowType == null)
            {
                throw new InvalidOperationException("The program " + entryAssembly.GetName().Name + " has no main window derived from SiCCommonMainWindow.");
            }

            return windowType;
        }
    }
}
