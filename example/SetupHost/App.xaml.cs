using System.Windows;

namespace SetupHost
{
    public partial class App : Application
    {
    }
}
