// Stand-in for NGUI: UISlider, a progress bar that the player drags.
using UnityEngine;

public class UISlider : UIProgressBar
{
}
