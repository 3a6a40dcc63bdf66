/*
 * Declares enums for mouse input codes and camera adjustment targets.
 */
using UnityEngine;
public enum MouseCodeEnum{
	None = 0,   
	ScrollWheel = 1,		
	X = 2,					
	Y = 3
}
public enum TargetEnum{
	Height,  
	Distance,
	PanX,
	PanY,
	Pivot,
}
