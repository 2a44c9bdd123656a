/*
 * Blends the material's _Color linearly from startColor to endColor over fadeTime seconds, then
 * deactivates the GameObject; Awake needs a MeshRenderer and StartFade restarts the timer.
 */
using UnityEngine;

public class Fade : MonoBehaviour 
{  
    public Color startColor = Color.black;
    public Color endColor = Color.white;

    float alpha;

    public float fadeTime;
    float curFadeTime;

    Material mat;
    // Use this for initialization
    void Awake () 
    {
        MeshRenderer mr = gameObject.GetComponent<MeshRenderer>();
        mat = mr.material;

        mat.SetColor("_Color", new Color(1,0,0, 1));
    }

    void Start()
    {
        curFadeTime = 0;
    }

    public void SetStartColor(Color c)
    {
        startColor = c;
        mat.SetColor("_Color", c);
    }

    public void SetEndColor(Color c)
    {
        endColor = c;
    }

    public void StartFade(float time)
    {
        fadeTime = time;
        curFadeTime = 0;
    }

	void Update () 
    {
        curFadeTime += Time.deltaTime;
        
        // Example: with fadeTime 2 and 1 second elapsed, t is 0.5, the midpoint colour.
        float t = curFadeTime/fadeTime;
        
        if(t > 1)
        {
            t = 1;
        }

        // Per-channel blend, alpha included: at t 0.25 a channel going 0 to 1 gives 0.25.
        Color colorChange = new Color((1-t)*startColor.r + t*endColor.r, (1-t)*startColor.g + t*endColor.g, (1-t)*startColor.b + t*endColor.b, (1-t)*startColor.a + t*endColor.a); 
        mat.SetColor("_Color", colorChange);
        
        //Hide after fading in completely
        if(t == 1)
        {
            gameObject.active = false;
        }
	}
}
