using UnityEngine;

public class AnimatedTextureExtendedUV : MonoBehaviour 
{
		public int rowNumber; // zero is top, larger numbers go down
		public int colNumber; // zero is left, larger numbers go right
		public int colCount = 4;
		public int rowCount = 4; // UVs are used instead of pixels, so the size of the image doesn't matter.

		void Update() {
				SetSpriteAnimation (colCount, rowCount, rowNumber, colNumber, totalCells, fps);
		}

		public int totalCells = 4;// should be colCount * rowCount unless you have extra, unused frames at the end of your sprite sheet
		public int fps = 10;      // frames per second, for when you cant hit 60 due to execution speed (or want slow motion).
		private Vector2 offset;

		void SetSpriteAnimation(int colCount, int rowCount, int rowNumber, int colNumber, int totalCells, int fps)

		// sets the current frame to display from the sprite sheet,
		// should be called once per frame, (possibly from Update)
		{
				// calculate index
				int index = (int)(Time.time * fps);
				// repeat when exhausting all cells (animation Loop)
				index = index % totalCells;

				// Size of every cell in UV space (between 0 and 1);
				float uPos = 1.0f / colCount;
				float vPos = 1.0f / rowCount;

				Vector2 size = new Vector2(uPos, vPos);
				
				// split into horizontal and vertical index
				int uIndex = index % colCount;
				// Example: index 5 with colCount 4 gives column 1, row 1.
				int vIndex = index / colCount;

				// build offset
				// v coordinate is the bottom of the image in opengl so we need to invert.
				float offsetX = (uIndex + colNumber) * size.x;
				// V runs upward, so rows count down from the top. With rowCount 4 the step is
				// 0.25, and row 0 gets offsetY 0.75.
				float offsetY = (1.0f - size.y) - (vIndex + rowNumber) * size.y; 
				offset = new Vector2(offsetX, offsetY);

				// sharedMaterial changes every renderer that uses this material, not just this
				// one.
				renderer.sharedMaterial.SetTextureOffset ("_MainTex", offset);
				renderer.sharedMaterial.SetTextureScale ("_MainTex", size);
		}
}
