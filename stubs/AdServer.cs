// Stand-in for the game's ad server: serves a folder's files over HTTP on 127.0.0.1, by the last path segment of the URL asked for (also as a proxy).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class AdServer
{
	readonly TcpListener listener;
	readonly string folder;

	AdServer(string folder, int port)
	{
		this.folder = folder;
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(Accept);
	}

	public static AdServer Start(string folder, int port) { return new AdServer(folder, port); }

	// The port listened on (useful when started on port 0).
	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	public void Stop() { listener.Stop(); }

	async Task Accept()
	{
		while (true)
		{
			TcpClient client;
			try
			{
				client = await listener.AcceptTcpClientAsync();
			}
			catch (Exception)
			{
				return;
			}
			_ = Task.Run(() => Serve(client));
		}
	}

	void Serve(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			var reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			string target = request.Length > 1 ? request[1] : "/";
			string path = Uri.TryCreate(target, UriKind.Absolute, out Uri uri) ? uri.AbsolutePath : target.Split('?')[0];
			string file = Path.GetFileName(Uri.UnescapeDataString(path));
			string full = Path.Combine(folder, file);
			bool found = file.Length > 0 && File.Exists(full);
			byte[] body = found ? File.ReadAllBytes(full) : Encoding.ASCII.GetBytes("not found");
			string head = "HTTP/1.1 " + (found ? "200 OK" : "404 Not Found") + "\r\nContent-Length: " + body.Length + "\r\nContent-Type: application/octet-stream\r\nConnection: close\r\n\r\n";
			byte[] headBytes = Encoding.ASCII.GetBytes(head);
			stream.Write(headBytes, 0, headBytes.Length);
			stream.Write(body, 0, body.Length);
		}
	}
}
