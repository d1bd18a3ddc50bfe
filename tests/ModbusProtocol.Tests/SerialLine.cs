/*
 * Gives serial-line tests a linked pair of pseudo-terminals. The constructor starts socat with two
 * pty addresses linked as A and B in a fresh temp folder, then blocks through Wait.Until until
 * both links exist. Dispose kills socat, waits up to five seconds for it and deletes the folder.
 * Wait.Until polls its condition every 50 ms and throws TimeoutException with the given text once
 * the limit passes.
 */
using System.Diagnostics;

namespace ModbusProtocol.Tests;

/// <summary>
/// A pty pair made by socat in a fresh temp folder: the SDK opens A, the gateway opens B.
/// </summary>
public sealed class SerialLine : IDisposable
{
    private readonly string folder = Directory.CreateTempSubdirectory("modbus-line-").FullName;
    private readonly Process socat;

    public string A => Path.Combine(folder, "A");
    public string B => Path.Combine(folder, "B");

    public SerialLine()
    {
        var start = new ProcessStartInfo("socat", $"pty,raw,echo=0,link={A} pty,raw,echo=0,link={B}")
        {
            RedirectStandardError = true,
            RedirectStandardOutput = true
        };
        socat = Process.Start(start)!;
        // Redirected output is drained asynchronously so that a full pipe cannot stall socat.
        socat.BeginErrorReadLine();
        socat.BeginOutputReadLine();
        Wait.Until(() => File.Exists(A) && File.Exists(B), "socat made no pty pair");
    }

    public void Dispose()
    {
        socat.Kill();
        socat.WaitForExit(5000);
        Directory.Delete(folder, true);
    }
}

public static class Wait
{
    public static void Until(Func<bool> condition, string because, int seconds = 20)
    {
        var watch = Stopwatch.StartNew();
        while (!condition())
        {
            if (watch.Elapsed.TotalSeconds > seconds)
            {
                throw new TimeoutException(because);
            }

            Thread.Sleep(50);
        }
    }
}
