// Stand-in for the NGUI widgets that the game's scripts use (no namespace, as in NGUI). Nothing is drawn.
using UnityEngine;

// Tweens a panel's alpha: PlayForward to shown (1), PlayReverse to hidden (0), over its duration
// on unscaled time, then calls onFinished. It runs only while enabled, as NGUI's tweens do.
public class TweenAlpha : MonoBehaviour
{
    public float value;
    public float duration = 0.5f;
    public Action onFinished;
    /// <summary>
    /// Unlike NGUI's public from and to, the target here is fixed.
    /// </summary>
    float to;

    public TweenAlpha()
    {
        enabled = false;
    }

    public void PlayForward()
    {
        Play(1);
    }

    public void PlayReverse()
    {
        Play(0);
    }

    void Play(float target)
    {
        to = target;
        enabled = true;
    }

    void Update()
    {
        value = Mathf.MoveTowards(value, to, Time.unscaledDeltaTime / duration);
        if (value == to)
        {
            enabled = false;
            if (onFinished != null)
            {
                onFinished();
            }
        }
    }
}

// Shown while enabled.
public class UISprite : MonoBehaviour
{
}

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISlider : MonoBehaviour
{
    public float value;
}
