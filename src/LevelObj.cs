/*
 * Holds one level's values; fields left unset keep iRecoModel -1 and bPathVisible true.
 */
using UnityEngine;

public class LevelObj 
{
	public int iLevelNo;

	public int iOneStarPoint;
	public int iTwoStarPoint;
	public int iThreeStarPoint;
	public int iLevelTime;

	public string sLevelInfo = string.Empty;

	public int iRecoModel = -1;
	public bool bPathVisible = true;

}
