/*
 * Fades a tk2d text mesh, a sprite, or both by interpolating alpha between from and to with
 * UITweener's factor.
 */
using UnityEngine;

/// <summary>
/// Tween the object's alpha.
/// </summary>

[AddComponentMenu("NGUI/Tween/Alpha")]
public class TweenAlpha : UITweener
{
	public tk2dTextMesh Text;
	public tk2dSprite Sprite;

	public float from = 1f;
	public float to = 1f;

	Transform mTrans;

	public float alpha
	{
		get
		{
		    // Reading prefers Text over Sprite and returns 0 when neither is set. Writing sets the
		    // alpha of Text's color and color2 and also of Sprite.
		    if (Text != null)
			    return Text.color.a;
            else if (Sprite != null)
			    return Sprite.color.a;
			return 0;
		}
		set
		{
            if (Text != null)
            {
			    Color c = Text.color;
			    c.a = value;
                Text.color = c;
			    Color c2 = Text.color2;
			    c2.a = value;
                Text.color2 = c2;
            }
			
			if (Sprite != null)
			{
				Color c = Sprite.color;
			    c.a = value;
				Sprite.color = c;
			}
		}
	}

	protected override void OnUpdate (float factor, bool isFinished) { alpha = Mathf.Lerp(from, to, factor); }

	/// <summary>
	/// Tween the value.
	/// </summary>

	static public TweenAlpha Begin (GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;

		// A duration of zero or less jumps straight to the target alpha and disables the
		// component.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
