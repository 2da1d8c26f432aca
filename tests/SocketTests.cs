/*
 * Checks that the scanner's socket component reads a newline-ended line from a TCP peer into
 * ComText. With no peer listening, a read returns an empty string and an error is logged. The
 * listener binds loopback port 0, so the system chooses a free port, and the scene is built in
 * code with that port.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class SocketTests
{
	private static s_TCP LoadScannerWithSocket(int port)
	{
		Engine.LoadScene(() => {
			GameObject camera = new GameObject("ARCamera");
			VuforiaScanner scanner = camera.AddComponent<VuforiaScanner>();
			scanner.theText = new GameObject("ScanText").AddComponent<TextMesh>();
			scanner.comText = new GameObject("ComText").AddComponent<TextMesh>();
			s_TCP socket = camera.AddComponent<s_TCP>();
			socket.Host = "127.0.0.1";
			socket.Port = port;
		});
		// Runs one frame so the new components have started before the test uses the socket.
		Engine.Frame(1 / 60f);
		return GameObject.Find("ARCamera").GetComponent<s_TCP>();
	}

	[Fact]
	public void ALineFromThePeerIsShownInComTextAndNoPeerGivesNothing()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		TextMesh comText;
		try {
			LoadScannerWithSocket(port);
			comText = GameObject.Find("ComText").GetComponent<TextMesh>();
			// AcceptTcpClient blocks until the component has connected during the load above.
			using (TcpClient peer = listener.AcceptTcpClient()) {
				peer.GetStream().Write(Encoding.UTF8.GetBytes("lamp on\n"));
				// Polls up to 200 times, with a 10 ms sleep and one frame each, which is about two
				// seconds, until the line shows up.
				for (int i = 0; i < 200 && comText.text == null; i++) {
					Thread.Sleep(10);
					Engine.Frame(1 / 60f);
				}
			}
		} finally {
			listener.Stop();
		}
		Assert.Equal("message: lamp on", comText.text);

		// The listener has stopped, so nothing answers on this port when the component tries to
		// connect.
		s_TCP unconnected = LoadScannerWithSocket(port);
		Assert.Equal("", unconnected.readSocket());
		Assert.Contains(Engine.Log, line => line.StartsWith("error: s_TCP could not connect"));
	}
}
