/*
 * Starts the music server inside the test process, waits until it is listening, and exposes the
 * app, its Music service and the address it bound. Dispose stops it.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using MusicServer;

namespace JalleVik.Tests
{
    /// <summary>The stand-in music service, started in this process on a free loopback port.</summary>
    public sealed class MusicServerFixture : IDisposable
    {
        public readonly WebApplication App;
        public readonly Music Music;
        public readonly string BaseUrl;

        public MusicServerFixture()
        {
            // Port 0 lets the operating system choose a free port.
            App = Server.Build(new[] { "--urls", "http://127.0.0.1:0" });
            App.StartAsync().GetAwaiter().GetResult();
            // After start, the first URL carries the port actually bound.
            BaseUrl = App.Urls.First();
            Music = App.Services.GetRequiredService<Music>();
        }

        public void Dispose()
        {
            App.StopAsync().GetAwaiter().GetResult();
        }
    }
}
