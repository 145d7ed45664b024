using Common;
using System;
using System.Configuration;
using System.Windows;
using TMS.Transport.Include;
using TMS.Transport.Views;

namespace WpfApp1
{
    /// <summary>
    /// The start: connects to the backend named by server.url and shows the master waybill scan
    /// screen.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var app = new App();
            DataAccess.DataRequest = new DataRequest(Language.Get("server.url"));
            Application.Current.Properties["OrganizationName"] = ConfigurationManager.AppSettings["OrganizationName"];
            app.Run(new Window
            {
                Title = Language.Get("Lang.CheckOutMainWayBill"),
                Content = new OrderForwardingView(),
                Width = 1000,
                Height = 700,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            });
        }
    }
}
