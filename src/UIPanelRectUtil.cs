/*
 * Computes a scroll view panel's clip area as a Rect in the panel's local space. It reuses one
 * static Rect, and since Rect is a struct, callers receive a copy.
 */
using UnityEngine;

public static class UIPanelRectUtil {
	private static Rect panelRect = new Rect(0,0,0,0);
	
	public static Rect PanelRect(UIScrollView dragPanel) {

		panelRect.Set(0, 0, 0 ,0);

		var clipRegion = dragPanel.panel.baseClipRegion;
		Transform transform = dragPanel.panel.cachedTransform;
		
		var clipCenter = transform.localPosition;
		clipCenter.x += clipRegion.x;
		clipCenter.y += clipRegion.y;
		clipCenter = transform.parent.TransformPoint(clipCenter);
		clipCenter = transform.InverseTransformPoint(clipCenter);
		
		var clipMaxRegion = transform.localPosition;
		clipMaxRegion.x += clipRegion.x + clipRegion.z  / 2f;
		clipMaxRegion.y += clipRegion.y + clipRegion.w / 2f;
		clipMaxRegion = transform.parent.TransformPoint(clipMaxRegion);
		clipMaxRegion = transform.InverseTransformPoint(clipMaxRegion);
		
		var clipMinRegion = transform.localPosition;
		clipMinRegion.x += clipRegion.x - clipRegion.z / 2f;
		clipMinRegion.y += clipRegion.y - clipRegion.w / 2f;
		clipMinRegion = transform.parent.TransformPoint(clipMinRegion);
		clipMinRegion = transform.InverseTransformPoint(clipMinRegion);
		
		// Example: clip region (0,0,400,300) under identity transforms gives corners (-200,-150)
		// and (200,150), so width 400, height -300, and setting center yields x -200, y 150.
		panelRect.width = clipMaxRegion.x - clipMinRegion.x;
		panelRect.height = - (clipMaxRegion.y - clipMinRegion.y);
		
		panelRect.center = new Vector2(clipCenter.x, clipCenter.y);
		
		return panelRect;
    }
}
