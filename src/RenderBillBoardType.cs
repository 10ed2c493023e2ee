/*
 * Three billboard render modes, named only, with no logic here.
 */
using System.Collections; using System.Collections.Generic; using UnityEngine;

public enum RenderBillBoardType {
	Normal,
	Horizontal,
	Vertical,
};
