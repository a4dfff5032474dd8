using System.Windows;

// ProgressBarWithLabel's default style is in Themes/Generic.xaml of this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]

namespace Farro
{
    public partial class App : Application
    {
    }
}
