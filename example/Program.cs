// The start: a console host doing Unity's part for one device. It points the game at the stand-in
// server (starting one when none answers), builds the scene, runs Awake/Start and a real-time frame
// loop on the main thread, and runs one command a line from standard input between frames.
// Settings: PLAYER_PREFS (this device's PlayerPrefs file), FB_ACCOUNT (the signed-in Facebook account,
// see stubs/accounts), http_proxy (http://127.0.0.1:PORT of the stand-in server; 8642 by default).
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		string proxy = Environment.GetEnvironmentVariable("http_proxy");
		if(string.IsNullOrEmpty(proxy))
		{
			proxy = "http://127.0.0.1:8642";
			Environment.SetEnvironmentVariable("http_proxy", proxy);
		}
		Process server = StartServer(new Uri(proxy).Port);
		if(server != null)
			Console.CancelKeyPress += (sender, e) => server.Kill(true);

		ConcurrentQueue<string> input = new ConcurrentQueue<string>();
		bool inputClosed = false;
		Thread reader = new Thread(() =>
		{
			string line;
			while((line = Console.ReadLine()) != null)
				input.Enqueue(line);
			inputClosed = true;
		});
		reader.IsBackground = true;
		reader.Start();

		Stopwatch clock = Stopwatch.StartNew();
		double waitUntil = 0;
		Commands.Wait = seconds => waitUntil = clock.Elapsed.TotalSeconds + seconds;
		Scene.Load();
		double last = clock.Elapsed.TotalSeconds;
		double quitAt = double.MaxValue;
		while(clock.Elapsed.TotalSeconds < quitAt)
		{
			double now = clock.Elapsed.TotalSeconds;
			Engine.Frame((float)(now - last));
			last = now;
			while(now >= waitUntil && !Engine.QuitRequested && input.TryDequeue(out string line))
			{
				Commands.Run(line);
				now = clock.Elapsed.TotalSeconds;
			}
			if(inputClosed && input.IsEmpty && now >= waitUntil)
				Engine.Quit();
			// Let the last requests (leave room, disconnect) go out before the device goes away.
			if(Engine.QuitRequested && quitAt == double.MaxValue)
				quitAt = now + 0.5;
			Thread.Sleep(20);
		}
		if(server != null)
			server.Kill(true);
		return 0;
	}

	// Starts the stand-in server on the port when nothing answers there, and waits for it; its log
	// goes to a file in the temp folder. Null when a server was already running.
	static Process StartServer(int port)
	{
		if(Answers(port))
			return null;
		string repo = Repo(AppContext.BaseDirectory) ?? Repo(Directory.GetCurrentDirectory()) ?? throw new InvalidOperationException("stubs/Server not found");
		string log = Path.Combine(Path.GetTempPath(), "standin-server-" + port + ".log");
		Console.WriteLine("starting the stand-in server on port " + port + " (log: " + log + ")");
		ProcessStartInfo info = new ProcessStartInfo("dotnet", "run --project \"" + Path.Combine(repo, "stubs", "Server") + "\" -- " + port);
		info.Environment.Remove("http_proxy");
		info.RedirectStandardOutput = true;
		info.RedirectStandardError = true;
		Process server = Process.Start(info);
		StreamWriter writer = new StreamWriter(log) { AutoFlush = true };
		server.OutputDataReceived += (sender, e) => { if(e.Data != null) lock(writer) writer.WriteLine(e.Data); };
		server.ErrorDataReceived += (sender, e) => { if(e.Data != null) lock(writer) writer.WriteLine(e.Data); };
		server.BeginOutputReadLine();
		server.BeginErrorReadLine();
		for(int i = 0; i < 1200 && !Answers(port); i++)
		{
			if(server.HasExited)
				throw new InvalidOperationException("the stand-in server did not start; see " + log);
			Thread.Sleep(100);
		}
		return server;
	}

	// The repository holding stubs/Server: the folder or one above it.
	static string Repo(string folder)
	{
		for(; folder != null; folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar)))
			if(File.Exists(Path.Combine(folder, "stubs", "Server", "Server.csproj")))
				return folder;
		return null;
	}

	static bool Answers(int port)
	{
		try
		{
			using(TcpClient client = new TcpClient())
			{
				client.Connect("127.0.0.1", port);
				return true;
			}
		}
		catch(SocketException)
		{
			return false;
		}
	}
}
