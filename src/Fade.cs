using UnityEngine;

public class Fade : MonoBehaviour
{
    public Texture2D fadeOutTexture;	
    public float fadeSpeed = 0.3f;	
    private int drawDepth = -1000;	
    private float alpha = 1.0f;			
    private float fadeDir = -1f;		
    public static bool fadeout; 
 
    public void OnGUI()
    {
        // fadeSpeed is alpha per second; at 0.3 a full fade takes about 3.3 seconds. OnGUI runs for
        // layout and input events too, so alpha steps on the frame's repaint only.
        if (Event.current.type == EventType.Repaint)
        {
            alpha += fadeDir * fadeSpeed * Time.deltaTime;	
        }
        alpha = Mathf.Clamp01(alpha);	
		
        GUI.color = new Color(0f, 0f, 0f, alpha);	
        GUI.depth = drawDepth;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
    }
	
    public void fadeIn(){
        fadeDir = -1f;
    }

    public void fadeOut(){
        fadeDir = 1f;
    }

    /// <summary>
    /// Starts fully opaque so each scene opens black and fades in.
    /// </summary>
    public void Start(){
        alpha = 1.0f;
    }
	
    public void Update(){
        // The static flag lets any code request a fade-out; it is consumed once here.
        if(fadeout){
            fadeOut();
            fadeout = false;
        }
    }

    public float BeginFade(int direction)
    {
        // Only -1 (fade in) and 1 (fade out) give a sensible direction.
        fadeDir = direction;
        return (fadeSpeed);
    }

    void OnLevelWasLoaded()
    {
        BeginFade(-1);
    }

}
