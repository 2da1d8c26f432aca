using UnityEngine;
using System;
using System.Net.Sockets;
using System.Text;

/// <summary>
/// A line-based TCP connection to Host:Port, opened on Start. VuforiaScanner polls it every frame.
/// </summary>
public class s_TCP : MonoBehaviour {

	public string Host = "localhost";
	public int Port = 5005;

	private TcpClient client;
	private readonly Decoder decoder = Encoding.UTF8.GetDecoder();
	private string received = "";

	// Use this for initialization
	void Start () {
		try {
			client = new TcpClient (Host, Port);
		} catch (Exception e) {
			Debug.LogError ("s_TCP could not connect to " + Host + ":" + Port + ": " + e.Message);
		}
	}

	/// <summary>
	/// The next whole line that has arrived, without its line end; "" when none is waiting or
	/// there is no connection.
	/// </summary>
	public string readSocket () {
		if (client == null || !client.Connected)
			return "";
		int available = client.Available;
		if (available > 0) {
			byte[] bytes = new byte[available];
			int read = client.GetStream ().Read (bytes, 0, available);
			char[] chars = new char[decoder.GetCharCount (bytes, 0, read)];
			decoder.GetChars (bytes, 0, read, chars, 0);
			received += new string (chars);
		}
		int end = received.IndexOf ('\n');
		if (end < 0)
			return "";
		string line = received.Substring (0, end).TrimEnd ('\r');
		received = received.Substring (end + 1);
		return line;
	}
}
