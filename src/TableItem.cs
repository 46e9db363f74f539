/*
 * Applies the same font, size, style, or effect settings to every label in its labels array. Every
 * setter and OnDestroy assume that array has been set.
 */
using UnityEngine;

public class TableItem : MonoBehaviour {
	
	protected UILabel[] labels;

	protected void Awake() {
		
	}
	
	protected void OnDestroy() {
		
		for (int i = 0; i < labels.Length; i++) {
			
			labels[i] = null;
		}
		labels = null;
	}
	
	public void setFontTraits(UIFont nFont, int nSize, FontStyle nStyle = FontStyle.Normal) {
		
		for (int i = 0; i < labels.Length; i++) {
			labels[i].bitmapFont = nFont;
			labels[i].fontSize = nSize;
			labels[i].fontStyle = nStyle;
		}
	}

	public void setFont(UIFont nFont) {
		for (int i = 0; i < labels.Length; i++) {
			labels[i].bitmapFont = nFont;
		}
	}
	
	public void setSize(int nSize) {
		for (int i = 0; i < labels.Length; i++) {
			labels[i].fontSize = nSize;
		}
	}
	
	public void setFontStyle(FontStyle nStyle) {
		for (int i = 0; i < labels.Length; i++) {
			labels[i].fontStyle = nStyle;
		}
	}
	
	public void setEffectStyle(UILabel.Effect nEffect) {
		// The overloads without a color use black, and those without a distance leave each label's
		// current effect distance.
		setEffectStyle(nEffect, Color.black);
	}
	public void setEffectStyle(UILabel.Effect nEffect, Color nCol) {
		for (int i = 0; i < labels.Length; i++) {
			labels[i].effectStyle = nEffect;
			labels[i].effectColor = nCol;
		}
	}
	
	public void setEffectStyle(UILabel.Effect nEffect, Vector2 nDistance) {
		setEffectStyle(nEffect, nDistance, Color.black);
	}
	public void setEffectStyle(UILabel.Effect nEffect, Vector2 nDistance, Color nCol) {
		for (int i = 0; i < labels.Length; i++) {
			labels[i].effectStyle = nEffect;
			labels[i].effectColor = nCol;
			labels[i].effectDistance = nDistance;
		}
	}
}
