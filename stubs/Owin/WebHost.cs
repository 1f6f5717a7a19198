// Stand-in for OWIN self-hosting, Microsoft.Owin.Cors and SignalR's server, which no registry here
// serves whole: only the members that this project calls. WebApp.Start runs the Startup class and
// serves its URL with HttpListener. UseCors answers preflights and allows every origin; MapSignalR
// takes SignalR's hub invocation (POST /signalr/send, form field data={"H","M","A","I"}) and
// answers {"I","R"} or {"I","E"}. Nothing more of SignalR.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using Microsoft.AspNet.SignalR;
using Microsoft.Owin.Cors;
using Owin;
using Newtonsoft.Json.Linq;

namespace Owin
{
    public interface IAppBuilder
    {
    }

    class AppBuilder : IAppBuilder
    {
        public bool Cors;
        public bool SignalR;
    }

    public static class AppBuilderExtensions
    {
        /// <summary>
        /// The options are ignored here, so any CorsOptions gets the same allow-every-origin
        /// handling in Handle, whereas Microsoft.Owin.Cors applies whatever policy the options
        /// carry.
        /// </summary>
        public static IAppBuilder UseCors(this IAppBuilder app, CorsOptions options)
        {
            ((AppBuilder)app).Cors = true;
            return app;
        }

        public static IAppBuilder MapSignalR(this IAppBuilder app)
        {
            ((AppBuilder)app).SignalR = true;
            return app;
        }
    }
}

namespace Microsoft.Owin.Cors
{
    public class CorsOptions
    {
        public static CorsOptions AllowAll { get; } = new CorsOptions();
    }
}

namespace Microsoft.AspNet.SignalR
{
    /// <summary>
    /// This Hub has no members, whereas SignalR's Hub offers Clients, Context and Groups, so hub
    /// code that uses them does not build against this stub.
    /// </summary>
    public abstract class Hub
    {
    }
}

namespace Microsoft.Owin.Hosting
{
    public static class WebApp
    {
        public static IDisposable Start(string url)
        {
            var app = new AppBuilder();
            MethodInfo configuration = LoadedTypes().Where(t => t.Name == "Startup").Select(t => t.GetMethod("Configuration", new[] { typeof(IAppBuilder) })).First(m => m != null);
            configuration.Invoke(Activator.CreateInstance(configuration.DeclaringType), new object[] { app });

            var listener = new HttpListener();
            listener.Prefixes.Add(url.TrimEnd('/') + "/");
            listener.Start();
            var thread = new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        Handle(app, listener.GetContext());
                    }
                    catch (Exception)
                    {
                    }
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return listener;
        }

        static IEnumerable<Type> LoadedTypes()
        {
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a =>
            {
                try
                {
                    return a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    return e.Types.Where(t => t != null).ToArray();
                }
            });
        }

        static void Handle(AppBuilder app, HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            HttpListenerResponse response = context.Response;
            string body = null;
            if (app.Cors)
            {
                response.AddHeader("Access-Control-Allow-Origin", "*");
                if (request.HttpMethod == "OPTIONS")
                {
                    response.AddHeader("Access-Control-Allow-Methods", request.Headers["Access-Control-Request-Method"] ?? "GET, POST");
                    if (request.Headers["Access-Control-Request-Headers"] != null)
                        response.AddHeader("Access-Control-Allow-Headers", request.Headers["Access-Control-Request-Headers"]);
                    response.Close();
                    return;
                }
            }
            if (app.SignalR && request.HttpMethod == "POST" && request.Url.AbsolutePath.Equals("/signalr/send", StringComparison.OrdinalIgnoreCase))
            {
                string form = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                string data = form.Split('&').Where(f => f.StartsWith("data=")).Select(f => WebUtility.UrlDecode(f.Substring(5))).FirstOrDefault();
                body = Invoke(data).ToString(Newtonsoft.Json.Formatting.None);
                response.ContentType = "application/json; charset=utf-8";
            }
            else
            {
                response.StatusCode = 404;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body ?? "");
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        static JObject Invoke(string data)
        {
            var reply = new JObject();
            try
            {
                JObject call = JObject.Parse(data ?? "{}");
                reply["I"] = call["I"];
                string hubName = (string)call["H"];
                string methodName = (string)call["M"];
                JArray arguments = call["A"] as JArray ?? new JArray();
                Type hub = LoadedTypes().FirstOrDefault(t => typeof(Hub).IsAssignableFrom(t) && !t.IsAbstract && t.Name.Equals(hubName, StringComparison.OrdinalIgnoreCase));
                if (hub == null)
                    throw new InvalidOperationException("'" + hubName + "' Hub could not be resolved.");
                MethodInfo method = hub.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name.Equals(methodName, StringComparison.OrdinalIgnoreCase) && m.GetParameters().Length == arguments.Count);
                if (method == null)
                    throw new InvalidOperationException("'" + methodName + "' method could not be resolved on hub '" + hubName + "'.");
                object[] values = method.GetParameters().Select((p, i) => arguments[i].ToObject(p.ParameterType)).ToArray();
                object result = method.Invoke(Activator.CreateInstance(hub), values);
                reply["R"] = result == null ? JValue.CreateNull() : JToken.FromObject(result);
            }
            catch (Exception e)
            {
                // The exception message always goes back to the caller here, whereas SignalR by
                // default replies with a generic error text and sends the real message only when
                // detailed errors are enabled.
                reply["E"] = (e as TargetInvocationException)?.InnerException?.Message ?? e.Message;
            }
            return reply;
        }
    }
}
