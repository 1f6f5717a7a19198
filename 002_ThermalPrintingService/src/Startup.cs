namespace ThermalPrintingService
{
    using Microsoft.AspNet.SignalR;
    using Microsoft.Owin.Cors;
    using Owin;
    class Startup
    {
        // This code configures Cross Origin Resource Sharing (CORS) and maps any attempts to archive a URL with "/signalr" to start a SignalR connection.
        public void Configuration(IAppBuilder app)
        {
            app.UseCors(CorsOptions.AllowAll);
            app.MapSignalR();
        }
    }
}
