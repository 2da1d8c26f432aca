/*
 * Drives the scene from standard input. After Scene.Load has built the scene and run one frame,
 * each line is split into a command word and up to three arguments. The command becomes a touch, a
 * trackable status, a SendMessage call, a camera frame read from a PPM file, some seconds of
 * frames, or a listing of every object through Describe. Unknown lines print the usage text, and
 * an exception from any command is printed so the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Vuforia;

// The host's part: the app starts on Android with the scene, then reads one command a line.
Scene.Load();
string line;
while ((line = Console.ReadLine()) != null) {
	// A limit of four words leaves the rest of the line in the last one, so "send menu SetText
	// hello world" passes "hello world" as one argument.
	string[] words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
	try {
		// An empty line gives no words and so the usage text, and a known command with the wrong
		// count falls through its when guard to default.
		switch (words.Length > 0 ? words[0] : "") {
		case "touch" when words.Length == 3:
			Scene.Touch(Number(words[1]), Number(words[2]));
			break;
		case "track" when words.Length == 3:
			// Find gives null for an unknown or inactive name, and Enum.Parse matches status names
			// case-sensitively, so either mistake ends in the catch below.
			GameObject.Find(words[1]).GetComponent<TrackableBehaviour>().SetStatus(Enum.Parse<TrackableBehaviour.Status>(words[2]));
			break;
		case "send" when words.Length >= 3:
			GameObject.Find(words[1]).SendMessage(words[2], words.Length > 3 ? words[3] : null);
			break;
		case "camera" when words.Length == 2:
			CameraDevice.Instance.SetFrame(ReadPpm(words[1]));
			break;
		case "wait" when words.Length == 2:
			Engine.Run(Number(words[1]));
			break;
		case "show" when words.Length == 1:
			foreach (GameObject go in Engine.Objects)
				Console.WriteLine(Describe(go));
			break;
		default:
			Console.WriteLine("commands: touch X Y | track NAME NOT_FOUND|DETECTED|TRACKED|EXTENDED_TRACKED | send OBJECT METHOD [ARG] | camera FILE.ppm | wait SECONDS | show");
			break;
		}
	} catch (Exception e) {
		Console.WriteLine(e.GetType().Name + ": " + e.Message);
	}
}

static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

static string PathOf(Transform t) { return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name; }

static string Describe(GameObject go)
{
	List<string> parts = new List<string> { PathOf(go.transform), "active=" + go.activeInHierarchy, "pos=" + go.transform.position, "scale=" + go.transform.localScale };
	Renderer renderer = go.GetComponent<Renderer>();
	if (renderer != null)
		parts.Add("renderer=" + renderer.enabled + " [" + string.Join(", ", renderer.materials.Select(m => m == null ? "null" : m.name)) + "]");
	Collider collider = go.GetComponent<Collider>();
	if (collider != null)
		parts.Add("collider=" + collider.enabled);
	Canvas canvas = go.GetComponent<Canvas>();
	if (canvas != null)
		parts.Add("canvas=" + canvas.enabled);
	TextMesh textMesh = go.GetComponent<TextMesh>();
	if (textMesh != null)
		parts.Add("text=\"" + textMesh.text + "\"");
	UnityEngine.UI.Image image = go.GetComponent<UnityEngine.UI.Image>();
	if (image != null)
		parts.Add("image=" + image.color);
	return string.Join(" ", parts);
}

// A binary PPM (P6, 8 bits a channel) as the camera's RGB888 frame.
static Vuforia.Image ReadPpm(string file)
{
	byte[] data = File.ReadAllBytes(file);
	string[] header = new string[4];
	int at = 0;
	for (int i = 0; i < header.Length; i++) {
		// Before each of the four header fields (magic, width, height, maximum value), whitespace
		// and '#' comments running to the next newline are skipped.
		while (char.IsWhiteSpace((char)data[at]) || data[at] == '#')
			at = data[at] == '#' ? Array.IndexOf(data, (byte)'\n', at) : at + 1;
		int start = at;
		while (!char.IsWhiteSpace((char)data[at]))
			at++;
		header[i] = Encoding.ASCII.GetString(data, start, at - start);
	}
	if (header[0] != "P6" || header[3] != "255")
		throw new InvalidDataException(file + " is not a binary PPM (P6) with 8 bits a channel");
	int width = int.Parse(header[1]), height = int.Parse(header[2]);
	byte[] pixels = new byte[width * height * 3];
	// The single whitespace byte after the maximum value ends the header, so pixels begin at at +
	// 1. A 2 by 1 image copies 6 bytes.
	Array.Copy(data, at + 1, pixels, 0, pixels.Length);
	return new Vuforia.Image { PixelFormat = Vuforia.Image.PIXEL_FORMAT.RGB888, Pixels = pixels, BufferWidth = width, BufferHeight = height };
}
