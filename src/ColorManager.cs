/*
 * Opaque and fully transparent white and black, used as endpoints of fades such as the blast's.
 */
using UnityEngine;

public class ColorManager
{
	public static Color myWhite = new Color(1f,1f,1f,1f);
	public static Color myBlack = new Color(0f,0f,0f,1f);
	public static Color myWhiteZeroAlpha = new Color(1f,1f,1f,0f);
	public static Color myBlackZeroAlpha = new Color(0f,0f,0f,0f);
}
