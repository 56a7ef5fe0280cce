using System;
using System.IO;
using Avalonia;
using Avalonia.Logging;
using Avalonia.ReactiveUI;

namespace SunriseLauncher
{
    class Program
    {
        // Initialization code. Don't use any Avalonia, third-party APIs or any
        // SynchronizationContext-reliant code before AppMain is called: things aren't initialized
        // yet and stuff might break.
        public static void Main(string[] args)
        {

            // FileMode.Create truncates the previous run's log; the path is relative to the
            // working directory.
            using (FileStream file = new FileStream("./log.txt", FileMode.Create, FileAccess.Write))
            using (StreamWriter writer = new StreamWriter(file))
            {
                Console.SetOut(writer);
                // Flush every write; the writer stays open until the desktop lifetime returns.
                writer.AutoFlush = true;
                BuildAvaloniaApp().StartWithClassicDesktopLifetime(args);
            }
        }

        public static AppBuilder BuildAvaloniaApp()
            => AppBuilder.Configure<App>()
                .UsePlatformDetect()
                .LogToTrace(LogEventLevel.Warning)
                .UseReactiveUI();
    }
}
