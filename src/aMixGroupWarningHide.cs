/*
 * Serializable per-index set of on/off flags for effect groups.
 */
using System;

[Serializable]
public class aMixGroupWarningHide
{
	public int index;
	public bool Echo;
	public bool Pitch;
	public bool Dist;
	public bool FL;
	public bool Low;
}
