// Stand-in for NGUI, which is not on this machine: only the members that the scripts call.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour { }

public class TweenPosition : MonoBehaviour
{
	public void Play(bool forward) => Debug.Log(forward ? "TweenPosition: the window slides in" : "TweenPosition: the window slides out");
}
