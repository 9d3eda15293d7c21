/*
 * Describes an ad by name, type, screen position and size, with frames keyed by integer, each
 * holding image, link and display time.
 */
using UnityEngine;
using System.Collections.Generic;

public struct AdData
{
	public string adName;
	public string type;
	public Vector2 position;
	public Vector2 size;
	public Dictionary<int, FrameData> frames;
}

public struct FrameData
{
	public byte index;
	public string imageUrl;
	public string image;
	public string link;
	public float frameTime;
}

public enum AdState
{
	LoadingJson = 0x01,
	Ready = 0x02,
	Loaded = 0x03,
	DownloadingImages = 0x04,
	Sleep = 0x05,	
}
