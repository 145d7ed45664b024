/*
 * Declares the WPF application class, which adds nothing to the Application base type.
 */
using System.Windows;

namespace WpfApp1
{
    public class App : Application
    {
    }
}
