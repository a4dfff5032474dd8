using System.Windows;

namespace Farro
{
    public partial class App : Application
    {
    }
}
