// Stand-in for the NativeShare plugin (the phone's share sheet, a component): Share prints
// `[share] TEXT | IMAGE | URL` on stdout.
using System;
using UnityEngine;

public class NativeShare : MonoBehaviour
{
	public void Share(string body, string filePath, string url, string subject)
	{
		Console.Out.WriteLine("[share] " + body + " | " + filePath + " | " + url);
	}
}
