using UnityEngine;

public class DailyEventLadderElement : MonoBehaviour {
	public UISprite cupIcon;

	private int maxWidth = 1000;
	private int minWidth = 100;
	public int levelWidthDecrease = 200;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The cup shows only when level + 1 &gt;= max. Width drops by 200 per level from 1000 with a
	/// floor of 100, e.g. level 3 gives 400 and level 5 gives 100.
	/// </summary>
	public void Init(int level, int max){
		// Show cup
		if (level+1 >= max){
			cupIcon.alpha = 1;
		} else {
			cupIcon.alpha = 0;
		}

		// Resize
		int width = maxWidth - (levelWidthDecrease)*level;
		GetComponent<UISprite>().width = width >= minWidth ? width : minWidth;
	}
}
