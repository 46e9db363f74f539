/*
 * Immediate-mode GUI helper that lays buttons out in a grid of equal cells. Begin sets the cell
 * size and moves the cursor to the top left, and each Button takes the next cell down the current
 * column. NextColumn moves one cell width right and back to the top, and NextRow skips cells.
 * FixedButton draws at given coordinates without moving the cursor.
 */
using UnityEngine;

public static class TheButtons
{
	const int default_w = 100;
	const int default_h = 50;
	static int currentTop;
	static int currentLeft;
	static int w = default_w;
	static int h = default_h;

	public static void Begin()
	{
		Begin(default_w, default_h);
	}

	public static void Begin(int width, int height)
	{
		w = width;
		h = height;
		currentTop = 0;
		currentLeft = 0;
	}

	public static void NextColumn()
	{
		currentTop = 0;
		currentLeft += w;
	}

	public static void End()
	{

	}

	public static bool Button(string lbl)
	{
		// The cursor advances before drawing, so the button is placed at the old top. With h at
		// 50, the first two buttons sit at 0 and 50.
		currentTop += h;
		return GUI.Button(new Rect(currentLeft, currentTop - h, w, h), lbl);
    }

	public static void NextRow(int rows)
	{
		currentTop += h * rows;
	}

	public static void NextRow()
	{
		NextRow(1);
	}

    public static bool FixedButton(int left, int top, string lbl)
	{
		return FixedButton(left, top, w, h, lbl);
	}

	public static bool FixedButton(int left, int top, int width, int height, string lbl)
	{
		return GUI.Button(new Rect(left, top, width, height), lbl);
	}
}
